/*
 * Handles a second player that copies the main player's gravity rotations and completes the level
 * when the two touch. DoRotation stores the angle and position before it tries, so UndoRotation
 * can return to them when the main player's own rotation fails. After contact, Update draws the
 * animator's transform toward the main player, shrinks it, and fades the collected materials to
 * transparent black. This runs before the freeze check, so it continues while objects are frozen.
 */
using UnityEngine;
using System.Collections.Generic;

public class MirrorPlayer : Player
{
    int undoAngle;
    Vector3 undoPosition;

    public GameObject uiOverlay;

    Transform meeter;
    List<Material> materials = new List<Material>();
    List<Color> orgColor = new List<Color>();
    Color fadeColor = new Color(0, 0, 0, 0);

    public void Awake()
    {
        base.Awake();
        if (uiOverlay != null)
        {
            Instantiate(uiOverlay);
        }
    }

    void Update()
    {
        if (meeter != null)
        {
            // The steps are fixed amounts per frame, not scaled by time: 0.1 units, 4 degrees and
            // 0.05 scale per frame.
            myAnimator.transform.position = Vector3.MoveTowards(myAnimator.transform.position, meeter.position - myAnimator.transform.up * 1.5f, 0.1f);
            myAnimator.transform.rotation = Quaternion.RotateTowards(myAnimator.transform.rotation, meeter.rotation, 4);
            myAnimator.transform.localScale = Vector3.MoveTowards(myAnimator.transform.localScale, Vector3.one * 0.1f, 0.05f);
            for (int i = 0; i < materials.Count; i++)
            {
                materials[i].color = Color.Lerp(materials[i].color, fadeColor, Time.deltaTime * 6);
            }
        }

        if (LevelManager.Instance().freezeObjects)
        {
            return;
        }

        PerimeterCheck();
        SpecialAnimationCheck();
    }

    public bool DoRotation(Vector2 desiredGravity)
    {
        undoAngle = angle;
        undoPosition = transform.position;
        var desiredAngle = GetGravityAngle(desiredGravity);

        return TryRotatingTo(desiredAngle);
    }
    public void UndoRotation()
    {
        // Rotating around the center by the angle difference restores the orientation, and the
        // saved position then undoes any drift caused by that rotation.
        this.transform.RotateAround(GetCenter(), Vector3.forward, undoAngle - angle);
        this.angle = undoAngle;
        transform.position = undoPosition;
    }

    void GetMaterials()
    {
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
        {
            // Only materials that have a _Color property are collected. Renderer.material returns
            // this renderer's own instance, so the fade does not affect other objects.
            if (renderer.material.HasProperty("_Color"))
            {
                materials.Add(renderer.material);
                orgColor.Add(renderer.material.color);
            }
        }

    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);

        MainPlayer mainplayer = collision.gameObject.GetComponent<MainPlayer>();
        if (mainplayer)
        {
            GetMaterials();
            meeter = collision.transform;
            mainplayer.GetAnimator().SetBool("Kill", true);
            // Disabling the collider makes the level completion fire only on the first contact.
            GetComponent<Collider2D>().enabled = false;
            LevelManager.Instance().OnLevelCompleted();
        }
    }
}
