/*
 * Scrolls a texture on this object's MeshRenderer. The shader property is chosen from an enum
 * instead of a typed name, and the per-axis speeds are passed to AnimateTextureOffsetBase whenever
 * they change.
 */
using UnityEngine;

public class AnimateTextureOffsetAdvanced : MonoBehaviour 
{
    public enum TextureType
    {
        Mask,
        Alpha,
        Base,
        Noise,
        AlphaNoise,
        NoiseMask
    }

    public TextureType textureType = TextureType.Base;

    [BetterRange(-10, 10)]
    public float speedX;

    [BetterRange(-10, 10)]
    public float speedY;

    AnimateTextureOffsetBase baseClass;

    private void Awake()
    {
        baseClass = new AnimateTextureOffsetBase(GetComponent<MeshRenderer>());

        switch(textureType)
        {
            case TextureType.Base:
                baseClass.shaderTexture = "_MainTex";
                break;

            case TextureType.NoiseMask:
                baseClass.shaderTexture = "_NoiseMask";
                break;

            // Alpha, for example, becomes "_AlphaTex" and AlphaNoise becomes "_AlphaNoiseTex".
            // Base and NoiseMask are set above because they don't follow this pattern.
            default:
                baseClass.shaderTexture = "_" + textureType.ToString() + "Tex";
                break;
        }

        baseClass.Awake();
    }
 
    void Update () 
    {
        if(speedX != baseClass.speed.x || speedY != baseClass.speed.y)
        {
            baseClass.speed = new Vector2(speedX, speedY);
        }
        baseClass.Update();
    }
}
