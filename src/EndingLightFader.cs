/*
 * Fades a light toward a colour set through SetTargetColor. It uses the Light2D's lightColor when
 * the renderer has one, and otherwise the renderer's material colour.
 */
using UnityEngine;

public class EndingLightFader : MonoBehaviour
{
	public float fadeSpeed = 1.0f;
	public Renderer lightRenderer;
	Material lightMaterial;
	float fader = 0;
	Color targetColor;
	bool doFade = false;
	Light2D light2D;

	void Start()
	{
		if (lightRenderer.GetComponent<Light2D>())
		{
			light2D = lightRenderer.GetComponent<Light2D>();
		}
		lightMaterial = lightRenderer.material;
	}

	void Update()
	{
		if (fader < 1.0f && doFade)
		{
			// fader rises by 0.005 × fadeSpeed per second, so it takes 200 s at fadeSpeed 1.
			// Because each frame lerps from the current colour, the colour gets close to the
			// target long before that.
			fader = Mathf.Min(1.0f, fader + Time.deltaTime * fadeSpeed * 0.005f);
			if (light2D)
			{
				light2D.lightColor = Color.Lerp(light2D.lightColor, targetColor, fader);
			}
			else
			{
				lightMaterial.color = Color.Lerp(lightMaterial.color, targetColor, fader);
			}
			if (fader == 1.0f) doFade = false;
		}
	}

	public void SetTargetColor(Color inColor)
	{
		// Resetting fader restarts the fade from whatever colour is showing now.
		fader = 0;
		targetColor = inColor;
		doFade = true;
	}
}
