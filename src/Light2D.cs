/*
 * Turns its object into a 2D light through Lighting2D on Awake, then each frame scales it to
 * lightRange and, unless dontUpdateLightProperties is set, pushes lightColor and the volumetric
 * strength to its material.
 */
using UnityEngine;

public class Light2D : MonoBehaviour
{
	
	public Color lightColor = new Color(1f, 1f, 1f, 1f);
	public bool castShadow = false;
	
	public Texture lightTexture;
	public float lightRange;
	public bool isVolumetric = false;
	public float volumetricStrength = 0.3f;
	public bool dontUpdateLightProperties = false;

	private GameObject lightPlaneGO;
	private GameObject volLightPlaneGO;
	private Texture mainTex;
	
	// Use this for initialization
	void Awake ()
	{
		if (!Lighting2D.allowEffectLights) {
			isVolumetric = false;
		}
		if (lightTexture == null) {
			lightTexture = GetComponent<Renderer>().material.mainTexture;
		}
		Lighting2D.CreateLight(gameObject, lightRange, lightColor, lightTexture, castShadow);
		if (isVolumetric) {
			// Runs after CreateLight so the volumetric shader replaces the one CreateLight
			// assigned.
			if (GetComponent<Renderer>().material.shader.name != "Lighting2D/Light Volumetric") {
				GetComponent<Renderer>().material.shader = Shader.Find ("Lighting2D/Light Volumetric");
			}
		}
		// Applies scale and color before the first frame.
		Update ();
	}

	void Update() {

		// Scaling by lightRange happens even when property updates are off.
		transform.localScale = new Vector3(lightRange, lightRange, lightRange);
		if (dontUpdateLightProperties) {
			return;
		}
		GetComponent<Renderer>().material.color = lightColor;
		if (isVolumetric) {
			GetComponent<Renderer>().material.SetFloat("_VolumetricStrength", volumetricStrength);
		}

	}

}
