/*
 * Exposes the sprite of the first Image on this object or its children so the carousel can swap
 * pictures. It is usable only after Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreviewElement : MonoBehaviour
{
    private Image image;

    public Sprite sprite
    {
        get { return image.sprite; }
        set { image.sprite = value; }
    }

    private void Awake()
    {
        image = GetComponentInChildren<Image>();
    }
}
