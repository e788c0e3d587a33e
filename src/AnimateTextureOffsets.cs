/*
 * Scrolls a texture in step on every MeshRenderer of this object and its children. Normally all of
 * them get one copy of the first renderer's material and that copy is animated. With
 * useSharedMaterial, the first renderer's shared material is animated instead.
 */
using UnityEngine;

public class AnimateTextureOffsets : MonoBehaviour 
{
	public bool useSharedMaterial;

	public Vector2 speed = new Vector2 (0, 0.5f);

	public string shaderTexture = "_MainTex";

	AnimateTextureOffsetBase baseClass;

	Material mat;

	void Start ()
	{
		MeshRenderer[] meshes = transform.GetComponentsInChildren<MeshRenderer>();

		if (!useSharedMaterial)
		{
			foreach (MeshRenderer m in meshes)
			{
				if (mat == null)
				{
					mat = new Material (m.material);
				}
				m.material = mat;
			}
			baseClass = new AnimateTextureOffsetBase(mat, shaderTexture);
		}
		else
		{
			baseClass = new AnimateTextureOffsetBase(meshes[0], shaderTexture, useSharedMaterial: true);
		}
		baseClass.Awake();
	}

	void Update () 
	{
		if (speed != baseClass.speed)
		{
			baseClass.speed = speed;
		}
		baseClass.Update();
	}
}
