/*
 * Keeps a LayoutElement's minimum width and height equal to the rect size of the object two levels
 * up. It runs in edit mode too, so layout groups size this object from that ancestor.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class SizeLayoutChildByParent : MonoBehaviour
{
    private LayoutElement childLayout;
    private RectTransform parent;


    private void Start()
    {
        
        // if this object already has a layoutelement, use that,
        // otherwise, add a new one
        if (GetComponent<LayoutElement>() != null)
        {
            childLayout = GetComponent<LayoutElement>();
        }
        else
        {
            // A LayoutElement is added when none exists, so the minimum sizes always have a
            // target.
            childLayout = transform.gameObject.AddComponent<LayoutElement>();
        }
        parent = transform.parent.parent.GetComponent<RectTransform>();
    }

    private void Update()
    {
        // The values are written only on a mismatch, which avoids marking the layout dirty every
        // frame.
        if (childLayout.minWidth != parent.rect.width || childLayout.minHeight != parent.rect.height)
        {
            childLayout.minWidth = parent.rect.width;
            childLayout.minHeight = parent.rect.height;
        }
    }
}
