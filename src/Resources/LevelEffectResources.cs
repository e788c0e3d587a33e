using UnityEngine;

/// <summary>
/// The level effects' assets: the Lighting2D lighting and shadow cameras, the wall crumble effect
/// and the noise texture of the black wall and the depression lights (a blank placeholder).
/// </summary>
public static class LevelEffectResources
{
	public static GameObject LightingCamera()
	{
		GameObject go = new GameObject("Lighting2DLightingCamera");
		go.AddComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
		go.AddComponent<Lighting2DLightingCamera>();
		return go;
	}

	public static GameObject ShadowCamera()
	{
		GameObject go = new GameObject("Lighting2DShadowCamera");
		go.AddComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
		go.AddComponent<Lighting2DShadowCamera>();
		return go;
	}

	// A short burst of particles that removes itself.
	public static GameObject WallCrumble()
	{
		GameObject go = new GameObject("WallCrumble");
		ParticleSystem particles = go.AddComponent<ParticleSystem>();
		particles.startLifetime = 1f;
		particles.emissionRate = 30f;
		DestroyObject destroy = go.AddComponent<DestroyObject>();
		destroy.gameObjectsToDestroy.Add(go);
		destroy.waitTime = 1.5f;
		return go;
	}

	public static Texture2D NoiseTexture()
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.name = "T_fx_blackWallNoiseAtlas";
		texture.SetPixel(0, 0, Color.white);
		return texture;
	}
}
