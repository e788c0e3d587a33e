/*
 * Supplies the Animator that MenuManager plays clips on, falling back to this object's own when
 * useOwnAnimator is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuManagerItem : MonoBehaviour
{

    public Animator animator;

    public bool useOwnAnimator = false;

    // Use this for initialization
    void Awake()
    {
        if (animator == null && useOwnAnimator)
            animator = transform.GetComponent<Animator>();
    }
}
