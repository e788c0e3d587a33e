/*
 * Keypad keys 1 to 4 set this camera's field of view to 3, 4, 6 or 12 degrees and play a matching
 * named state on the main player's child Animator, while keypad 5 activates blackWall. Start finds
 * the player and animator once and needs a MainPlayer in the scene.
 */
using UnityEngine;

public class TrailerCamera : MonoBehaviour {

    public GameObject blackWall;

    MainPlayer player;
    Animator anim;

    void Start()
    {
        if( !player )
        {
            player = FindObjectOfType<MainPlayer>();
            anim = player.GetComponentInChildren<Animator>();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            GetComponent<Camera>().fieldOfView = 3;
            anim.Play("TrailerAnimation");
        }

        if (Input.GetKeyDown(KeyCode.Keypad2))
        {
            GetComponent<Camera>().fieldOfView = 4;
            anim.Play("TrailerAnimation2");
        }

        if (Input.GetKeyDown(KeyCode.Keypad3))
        {
            GetComponent<Camera>().fieldOfView = 6;
            anim.Play("TrailerAnimation3");
        }

        if (Input.GetKeyDown(KeyCode.Keypad4))
        {
            GetComponent<Camera>().fieldOfView = 12;
            anim.Play("TrailerAnimation4");
        }

        if (Input.GetKeyDown(KeyCode.Keypad5))
        {
            blackWall.SetActive(true);
        }
    }

}
