/*
 * Keeps the static state shared by all 2D lights: one lighting camera per screen camera, a
 * lightmap texture and a shared shadow map. Initialize only rebuilds what is missing and runs at
 * the start of every CreateLight, so lights need no separate setup call, while ReInitialize forces
 * the cameras to be rebuilt. Up to four shadow-casting lights share one shadow map, each writing
 * its own color channel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Lighting2D {

	/// <summary>
	/// Side length of the square shadow textures; it only takes effect if set before the first
	/// shadow light creates them.
	/// </summary>
	public static int shadowmapSize = 256;
	
	public static Vector2 lightmapSize {
		get {
			return _lightmapSize;
		}
		set
		{
			// Only a real size change destroys and recreates the lightmap; the float size is cast
			// to int, so 1024.7 becomes 1024.
			if (_lightmapSize != value) {
				_lightmapSize = value;
				if (lightmap != null) Object.Destroy(lightmap);
				lightmap = new RenderTexture((int)lightmapSize.x, (int)lightmapSize.y, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Linear);
			}
		}
	}
	private static Vector2 _lightmapSize = new Vector2 (1024,512);

	private static RenderTexture sharedShadowMap;
	private static RenderTexture lightmap;
	private static RenderTexture rt1;
	/// <summary>
	/// Counts the shadow lights created so far; nothing in this class lowers it, so the four-light
	/// limit covers every shadow light since startup.
	/// </summary>
	private static int lightShadowCount = 0;
	
	private static List<GameObject> lightingCamera = new List<GameObject>();
	public static int numberOfScreens = 1;
	public static bool allowEffectLights = true;
	
	public static void Initialize(bool castShadows = false) {
		// Cameras are destroyed and rebuilt when their count differs from numberOfScreens or the
		// first one was destroyed.
		if (lightingCamera.Count != numberOfScreens || (lightingCamera.Count > 0 && lightingCamera[0] == null)) {
			foreach (GameObject lc in lightingCamera) Object.Destroy(lc);
			lightingCamera.Clear();
			// Each screen camera is marked by a Lighting2DApplyLightingToCamera component.
			Lighting2DApplyLightingToCamera[] lightingCameras = (Lighting2DApplyLightingToCamera[])Object.FindObjectsOfType(typeof(Lighting2DApplyLightingToCamera));
			
			List<Camera> cameras = new List<Camera>();
			
			foreach (Lighting2DApplyLightingToCamera l in lightingCameras) {
				cameras.Add(l.GetComponent<Camera>());
			}
			if (lightmap == null)
				lightmap = new RenderTexture((int)lightmapSize.x, (int)lightmapSize.y, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Linear);

			for (int i = 0; i < cameras.Count; i++) {
				GameObject lc = (GameObject)Object.Instantiate(Resources.Load("Prefabs/internal/Lighting2DLightingCamera"), Vector3.zero, Quaternion.identity);
				// Each lighting camera is bound to the screen camera it serves.
				lc.GetComponent<Lighting2DLightingCamera>().effectCamera = cameras[i];
				
				lightingCamera.Add(lc);
			}
			
			// Records the number of cameras found, so two split-screen cameras set it to 2 and
			// later calls skip the rebuild.
			numberOfScreens = cameras.Count;
		}
		
		if (castShadows) {
			if (sharedShadowMap == null) {
				sharedShadowMap = new RenderTexture(shadowmapSize, shadowmapSize, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Linear);
				// rt1 is made together with the shadow map, at the same size, and is exposed
				// through GetRT1.
				rt1 = new RenderTexture(shadowmapSize, shadowmapSize, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Linear);
			}
		}
		
	}

	public static void ReInitialize()
	{
		foreach(GameObject lc in lightingCamera)
		{
			Object.Destroy(lc);
		}

		// -1 differs from any count, including 0 when no camera was found, which forces the rebuild.
		lightingCamera.Clear();
		numberOfScreens = -1;
		Initialize(false);
	}
	
	public static GameObject CreateLight(GameObject inObject, float inRange, Color inColor, Texture inLightTex, bool castShadows) {
		Initialize(castShadows);
		
		GameObject lightPlaneGO = inObject;
		// Requires a layer named Lighting2D; the layer is set even when a fifth shadow light is
		// refused below.
		lightPlaneGO.layer = LayerMask.NameToLayer("Lighting2D");
		
		if (castShadows) {
			if (lightShadowCount >= 4) {
				// A fifth shadow light returns null, with no shadow camera or shader setup.
				return null;
			}
			
			lightShadowCount++;
			
			var shadowCamera = (GameObject)Object.Instantiate(Resources.Load("Prefabs/internal/Lighting2DShadowCamera"), inObject.transform.position, inObject.transform.rotation);
			
			var shadowCamComponent = shadowCamera.GetComponent<Lighting2DShadowCamera>();
			shadowCamComponent.shadowPlane = lightPlaneGO;
			shadowCamComponent.shadowmap = sharedShadowMap;
			shadowCamComponent.shadowmapSize = shadowmapSize;
			// lightNumber 1 to 4 matches the R, G, B or A keyword set below.
			shadowCamComponent.lightNumber = lightShadowCount;
			// Parenting makes the shadow camera follow the light.
			shadowCamComponent.transform.parent = inObject.transform;
            shadowCamComponent.SetSize(inRange);
			
			lightPlaneGO.GetComponent<Renderer>().material.shader = Shader.Find("Hidden/Lighting2D/Light with Shadow");
			
			if (lightShadowCount == 1)
			{
				List<string> tmp = new List<string>();
				tmp.Add ("CHANNEL_R");
				
				lightPlaneGO.GetComponent<Renderer>().material.shaderKeywords = tmp.ToArray ();
			}
			if (lightShadowCount == 2)
			{
				List<string> tmp = new List<string>();
				tmp.Add ("CHANNEL_G");
				
				lightPlaneGO.GetComponent<Renderer>().material.shaderKeywords = tmp.ToArray ();
			}
			if (lightShadowCount == 3)
			{
				List<string> tmp = new List<string>();
				tmp.Add ("CHANNEL_B");
				
				lightPlaneGO.GetComponent<Renderer>().material.shaderKeywords = tmp.ToArray ();
			}
			if (lightShadowCount == 4)
			{
				List<string> tmp = new List<string>();
				tmp.Add ("CHANNEL_A");
				
				lightPlaneGO.GetComponent<Renderer>().material.shaderKeywords = tmp.ToArray ();
			}
			
			// All shadow lights sample the same shared map and tell their channels apart by
			// keyword.
			lightPlaneGO.GetComponent<Renderer>().material.SetTexture("_ShadowTex", sharedShadowMap);
		}
		else {
			lightPlaneGO.GetComponent<Renderer>().material.shader = Shader.Find("Lighting2D/Light");
		}

		lightPlaneGO.GetComponent<Renderer>().material.SetTexture("_MainTex", inLightTex);
		lightPlaneGO.GetComponent<Renderer>().material.SetColor("_Color", inColor);
		
		return lightPlaneGO;
	}
	
	/// <summary>
	/// Null until Initialize or a lightmapSize change first creates it.
	/// </summary>
	public static RenderTexture GetLightmap() {
		return lightmap;
	}
	
	public static RenderTexture GetRT1() {
		return rt1;
	}
	
	public static int GetLightShadowCount() {
		return lightShadowCount;
	}
	
}
