using UnityEngine;

/// <summary>
/// Renders the lights (layer "Lighting2D") into the shared lightmap from the view of the camera it
/// serves, which it follows every frame.
/// </summary>
[RequireComponent(typeof(Camera))]
public class Lighting2DLightingCamera : MonoBehaviour
{
	public Camera effectCamera;

	Camera myCamera;

	void Awake()
	{
		myCamera = GetComponent<Camera>();
		myCamera.cullingMask = 1 << LayerMask.NameToLayer("Lighting2D");
	}

	void LateUpdate()
	{
		if (effectCamera == null)
		{
			return;
		}
		transform.position = effectCamera.transform.position;
		transform.rotation = effectCamera.transform.rotation;
		myCamera.fieldOfView = effectCamera.fieldOfView;
		myCamera.orthographic = effectCamera.orthographic;
		myCamera.orthographicSize = effectCamera.orthographicSize;
		myCamera.targetTexture = Lighting2D.GetLightmap();
	}
}
