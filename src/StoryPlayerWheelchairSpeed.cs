/*
 * Each physics step eases the parent StoryPlayer's runSpeed 1.6% of the way toward 1, and each
 * PlayerStep message snaps it back to the speed it had at Start.
 */
using UnityEngine;

public class StoryPlayerWheelchairSpeed : MonoBehaviour {

    private StoryPlayer storyPlayer;
    private float orgRunSpeed;

    void Start()
    {
        storyPlayer = GetComponentInParent<StoryPlayer>();
        if( storyPlayer != null )
        {
            orgRunSpeed = storyPlayer.runSpeed;
        }
    }

    void FixedUpdate()
    {
        storyPlayer.runSpeed = Mathf.Lerp(storyPlayer.runSpeed, 1.0f, 0.016f);
    }

    void PlayerStep()
    {
        if (storyPlayer != null)
        {
            storyPlayer.runSpeed = orgRunSpeed;
        }
    }

}
