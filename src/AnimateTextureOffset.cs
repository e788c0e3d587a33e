/*
 * Scrolls one texture property on this object's MeshRenderer material each frame by passing the
 * inspector speed and property name to AnimateTextureOffsetBase, which does the offset math.
 */
using UnityEngine;

public class AnimateTextureOffset : MonoBehaviour 
{
    public Vector2 speed = new Vector2(0f, 0.5f);

    public string shaderTexture = "_MainTex";

    AnimateTextureOffsetBase baseClass;

    private void Awake()
    {
        baseClass = new AnimateTextureOffsetBase(GetComponent<MeshRenderer>(), shaderTexture);

        baseClass.Awake();
    }

    void Update () 
    {
        if(speed != baseClass.speed)
        {
            baseClass.speed = speed;
        }
        baseClass.Update();
	}
}
