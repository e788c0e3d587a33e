/*
 * Scrolls this renderer's texture at per-axis speeds set in the inspector. Changed speeds are
 * copied into AnimateTextureOffsetBase, which advances the offset each frame.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class AnimateTextureOffsetUltra : MonoBehaviour
{
    /// <summary>
    /// This is hidden from the inspector, so the property stays "_MainTex" unless code sets it
    /// before Awake.
    /// </summary>
    [HideInInspector]
    public string shaderTex = "_MainTex";

    [BetterRange(-10,10)]
    public float speedX;

    [BetterRange(-10, 10)]
    public float speedY;

    AnimateTextureOffsetBase baseClass;

    // Use this for initialization
    void Awake()
    {
        baseClass = new AnimateTextureOffsetBase(GetComponent<Renderer>(), shaderTexture: shaderTex);
        baseClass.Awake();
    }

    // Update is called once per frame
    void Update()
    {
        if (speedX != baseClass.speed.x || speedY != baseClass.speed.y)
        {
            baseClass.speed = new Vector2(speedX, speedY);
        }
        baseClass.Update();
    }
}
