// Stand-in for the Unity engine's Camera, written for this project: settings kept, sizes taken from the Screen or the target texture.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;

		/// <summary>
		/// The whole screen or texture size as a float, whereas Unity's pixelWidth is an int and
		/// follows the camera's viewport rect.
		/// </summary>
		public float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Camera camera in Object.FindObjectsOfType<Camera>())
					if (camera.isActiveAndEnabled)
						cameras.Add(camera);
				return cameras.ToArray();
			}
		}

		public static Camera main
		{
			get
			{
				foreach (Camera camera in allCameras)
					if (camera.CompareTag("MainCamera"))
						return camera;
				return null;
			}
		}
	}
}
