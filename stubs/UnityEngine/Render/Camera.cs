// Stand-in for the Unity engine's Camera and Light, written for this project: settings kept, and screen/world points converted by plain projection maths from the Screen size.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		float? _aspect;

		public float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width * rect.width; } }
		public float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height * rect.height; } }
		public float aspect { get { return _aspect ?? pixelWidth / pixelHeight; } set { _aspect = value; } }
		public void ResetAspect() { _aspect = null; }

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

		// Half the view's height at the given distance in front of the camera.
		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float half = HalfHeight(v.z);
			return transform.position + transform.right * ((v.x * 2f - 1f) * half * aspect) + transform.up * ((v.y * 2f - 1f) * half) + transform.forward * v.z;
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			float z = Vector3.Dot(d, transform.forward);
			float half = HalfHeight(z);
			return new Vector3(Vector3.Dot(d, transform.right) / (half * aspect) * 0.5f + 0.5f, Vector3.Dot(d, transform.up) / half * 0.5f + 0.5f, z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3((s.x - rect.x * Screen.width) / pixelWidth, (s.y - rect.y * Screen.height) / pixelHeight, s.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
	}
}
