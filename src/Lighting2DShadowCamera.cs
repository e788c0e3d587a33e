using UnityEngine;

/// <summary>
/// Renders the shadow casters around one light (its plane is shadowPlane) into channel lightNumber
/// (1-4: R, G, B, A) of the shared shadowmap.
/// </summary>
[RequireComponent(typeof(Camera))]
public class Lighting2DShadowCamera : MonoBehaviour
{
	public GameObject shadowPlane;
	public RenderTexture shadowmap;
	public int shadowmapSize;
	public int lightNumber;

	// The camera sees the square the light covers: a range of 8 is 8 units across.
	public void SetSize(float range)
	{
		Camera myCamera = GetComponent<Camera>();
		myCamera.orthographic = true;
		myCamera.orthographicSize = range * 0.5f;
		myCamera.targetTexture = shadowmap;
	}
}
