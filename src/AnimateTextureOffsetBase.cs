/*
 * Keeps an accumulated UV offset and writes it into one texture property of a material each time
 * Update runs. The constructor fixes the target once: the renderer's per-object material instance,
 * its shared material (seen by every renderer using it), or a given Material. Call Awake before
 * Update so that an empty or spaced property name falls back to "_MainTex".
 */
using UnityEngine;

public class AnimateTextureOffsetBase
{
    Vector2 offset = Vector2.zero;
    public float normalize;
    public Vector2 speed;

    public string shaderTexture;

    System.Action<string, Vector2> OnUpdate;

    public AnimateTextureOffsetBase(Renderer renderer, string shaderTexture = "_MainTex", float normalize = 10, Vector2 speed = default(Vector2), bool useSharedMaterial = false)
    {
        this.shaderTexture = shaderTexture;
        this.normalize = normalize;
        this.speed = speed;
        if (!useSharedMaterial)
        {
            OnUpdate =  (shaderTex, offset) =>
            {
                renderer.material.SetTextureOffset(shaderTex, offset);            
            };
        }
        else
        {
            OnUpdate = (shaderTex, offset) =>
            {
                renderer.sharedMaterial.SetTextureOffset(shaderTex, offset);
            };
        }
    }

    public AnimateTextureOffsetBase(Material material, string shaderTexture = "_MainTex", float normalize = 10, Vector2 speed = default(Vector2))
    {
        this.shaderTexture = shaderTexture;
        this.normalize = normalize;
        this.speed = speed;
        OnUpdate = (shaderTex, offset) =>
        {
            material.SetTextureOffset(shaderTex, offset);
        };
    }

    public void Awake()
    {
        if(string.IsNullOrEmpty(shaderTexture) || shaderTexture.Contains(" "))
        {
            shaderTexture = "_MainTex";
        }
    }

    public void Update() 
    {
        // Each axis grows by speed per second divided by normalize, so speed.y 0.5 with normalize
        // 10 adds 0.05 per second.
        offset.x += (Time.deltaTime * speed.x) / normalize;
        offset.y += (Time.deltaTime * speed.y) / normalize;

        OnUpdate(shaderTexture, offset);        
	}
}
