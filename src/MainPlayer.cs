/*
 * Handles the character the user steers. While grounded, a directional input that differs from the
 * level gravity rotates the mirror player first, if there is one, and then this player. The level
 * gravity changes, the sound plays and both callbacks run only if both rotations succeed. Each
 * physics step, this player also reports its movement to every moving platform found at Start.
 * Voice clips named after the level are loaded in Awake: the start clip plays once, 1.5 seconds
 * after Start, and the death clip plays on the first state restore.
 */
using UnityEngine;

public class MainPlayer : Player
{
    MovingPlatform[] platforms;
    MirrorPlayer mirrorPlayer;

    string startVoiceClipName;
    string deathVoiceClipName;
    AudioClip startVoiceClip;
    AudioClip deathVoiceClip;

    bool startVoicePlayed;
    bool deathVoicePlayed;

    public void Awake()
    {
        base.Awake();

        // Names come from the loaded level name, so a level named L uses "L_start" and "L_death".
        startVoiceClipName = Application.loadedLevelName + "_start";
        deathVoiceClipName = Application.loadedLevelName + "_death";

        startVoiceClip = VoiceOverCore.LoadVoiceFile(startVoiceClipName);
        deathVoiceClip = VoiceOverCore.LoadVoiceFile(deathVoiceClipName);
    }

    public void Start()
    {
        base.Start();

        mirrorPlayer = FindObjectOfType<MirrorPlayer>();
        platforms = FindObjectsOfType(typeof(MovingPlatform)) as MovingPlatform[];

        if (!startVoicePlayed)
        {
            // Invoke calls the method by name after the delay. The flag stops a later Start call
            // from scheduling the clip again.
            Invoke("PlayVoiceOver", 1.5f);
            startVoicePlayed = true;
        }
    }

    private void PlayVoiceOver()
    {
        VoiceOverCore.Play(startVoiceClipName, startVoiceClip);
    }

    public void OnEnable()
    {
        // Every listener in the scene is disabled first, which leaves the listener in this
        // player's children as the only enabled one.
        foreach (var listener in FindObjectsOfType<AudioListener>())
        {
            listener.enabled = false;
        }

        GetComponentInChildren<AudioListener>().enabled = true;
    }

    public override Vector2 PhysicsUpdate(Vector2 velocity)
    {
        if (platformFlag)
        {
            var offset = transform.position - previousPosition;
            var gravityVector = GetGravityVector();
            foreach (var platform in platforms)
            {
                // A gravity y near zero means gravity is sideways, so the player walks vertically
                // and the y offset is sent. Otherwise the x offset is sent. Platforms on the other
                // axis ignore the call.
                if (Mathf.Approximately(gravityVector.y, 0))
                {
                    platform.PlayerWalked(offset.y, GlobalEnums.Axis.Vertical);
                }
                else
                {
                    platform.PlayerWalked(offset.x, GlobalEnums.Axis.Horizontal);
                }
            }
        }

        // Platforms are pushed before the base class computes this step's velocity.
        velocity = base.PhysicsUpdate(velocity);

        return velocity;
    }

    void Update()
    {
        if (LevelManager.Instance().freezeObjects)
        {
            myAnimator.SetFloat("RunSpeed", 0.0f);
        }
        else
        {
            PerimeterCheck();
            SpecialAnimationCheck();

            if (grounded)
            {
                Utilities.DebugRect(myCollider.bounds, Color.green);
                var currentGravity = LevelManager.Instance().gravityVector;
                Vector2 direction;
                var leftRight = InputManager.GetAxisRaw("GravityLeftRight");
                var upDown = InputManager.GetAxisRaw("GravityUpDown");
                // Don't feel like checking individually
                if (upDown >= .5f) direction = Vector2.up;
                else if (leftRight <= -.5f) direction = -Vector2.right;
                else if (upDown <= -.5f) direction = -Vector2.up;
                else if (leftRight >= .5f) direction = Vector2.right;
                else direction = currentGravity;

                // The inputs are checked in the order up, left, down, right, each at a half-axis
                // threshold, so leftRight -0.7 with upDown 0.6 picks up. With no input, direction
                // equals the current gravity and nothing happens.
                if (direction != LevelManager.Instance().gravityVector)
                {
                    var success = true;

                    if (mirrorPlayer)
                    {
                        success = mirrorPlayer.DoRotation(direction);
                    }

                    var desiredAngle = GetGravityAngle(direction);

                    // If the mirror failed, this player never tries to rotate. If this player
                    // fails after the mirror succeeded, the mirror is undone so that both keep the
                    // same orientation.
                    if (success && !TryRotatingTo(desiredAngle))
                    {
                        if (mirrorPlayer)
                        {
                            mirrorPlayer.UndoRotation();
                        }
                        success = false;
                    }

                    if (success)
                    {
                        LevelManager.Instance().SetGravity(direction);
                        AudioManager.Instance().Play2D("gravity-changed", 1.0f, 1.0f);
                        OnChangeGravity();
                        if (mirrorPlayer)
                        {
                            mirrorPlayer.OnChangeGravity();
                        }
                    }
                }
            }
            else
            {
                Utilities.DebugRect(myCollider.bounds, Color.red);
            }
        }
    }

    public override void OnLevelCompleted()
    {
        base.OnLevelCompleted();

        if (LevelManager.Instance().IsBargainingLevel())
        {
            // No change to visual rotation if the player is going to physically rotate.
            transform.rotation = Quaternion.identity;
        }
    }

    public override void RestoreObjectState(System.IO.BinaryReader reader)
    {
        base.RestoreObjectState(reader);

        // Only the first restore plays the death clip; later restores skip it.
        if (!deathVoicePlayed)
        {
            VoiceOverCore.Play(deathVoiceClipName, deathVoiceClip);
            deathVoicePlayed = true;
        }
    }
}
