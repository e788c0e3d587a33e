using UnityEngine;
using UnityEngine.UI;

public class SizeImageWidthBasedOnSprite : MonoBehaviour
{
    private RectTransform rTrans;
    private Image image;
    private bool sizeDeltaInit;

    private void Awake()
    {
        // If this component is on the object more than once, the last copy is removed.
        var comps = GetComponents<SizeImageWidthBasedOnSprite>();
        if (comps.Length > 1)
        {
            Destroy(comps[comps.Length - 1]);
        }

        rTrans = GetComponent<RectTransform>();
        image = GetComponent<Image>();
        if (image.sprite != null)
        {
            rTrans.sizeDelta = new Vector2(image.sprite.rect.width, rTrans.sizeDelta.y);
            sizeDeltaInit = true;
        }
    }

    /// <summary>
    /// The width is left alone until a sprite exists. After that it follows the sprite's pixel
    /// width every frame while it has one, and the height is untouched.
    /// </summary>
    private void Update()
    {
        if(!sizeDeltaInit && image.sprite != null)
        {
            rTrans.sizeDelta = new Vector2(image.sprite.rect.width, rTrans.sizeDelta.y);
            sizeDeltaInit = true;
        }
        if (sizeDeltaInit && image.sprite != null)
        {
            if (rTrans.sizeDelta.x != image.sprite.rect.width)
                rTrans.sizeDelta = new Vector2(image.sprite.rect.width, rTrans.sizeDelta.y);
        }
    }
}
