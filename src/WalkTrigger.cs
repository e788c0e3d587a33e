/*
 * Sets the StoryPlayer's Animator "Walk" bool while the StoryPlayer is inside this trigger and
 * clears it on exit; the Animator is looked up again on each entry.
 */
using UnityEngine;

public class WalkTrigger : MonoBehaviour
{

    StoryPlayer player;
    Animator anim;

    void Start()
    {
        player = FindObjectOfType<StoryPlayer>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<StoryPlayer>())
        {
            anim = player.GetComponentInChildren<Animator>();
            anim.SetBool("Walk", true);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<StoryPlayer>())
        {
            anim.SetBool("Walk", false);
        }
    }

}
