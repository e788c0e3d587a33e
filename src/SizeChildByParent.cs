/*
 * Copies its parent's rect size into this RectTransform's sizeDelta every frame, in edit mode too,
 * and writes only when width or height differ.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SizeChildByParent : MonoBehaviour
{
    private RectTransform child;
    private RectTransform parent;

    private void Start()
    {
        child = GetComponent<RectTransform>();
        parent = transform.parent.GetComponent<RectTransform>();
    }

    private void Update()
    {
        if (child.rect.width != parent.rect.width || child.rect.height != parent.rect.height)
            child.sizeDelta = new Vector2(parent.rect.width, parent.rect.height);
    }
}
