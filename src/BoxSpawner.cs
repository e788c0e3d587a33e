using UnityEngine;
using UnityEngine.Assertions;
using System.IO;

/// <summary>
/// Spawns copies of a disabled template box, keeping at most one live box and optionally tracking
/// it with the camera.
/// </summary>
public class BoxSpawner : MonoBehaviour, ITriggerable, ICameraTrackable, IResettable
{
    public FaceBox templateBox;

    public FaceBox existingBox; // useful for resetting the level
    public bool invertedGravity;

    public float boxViewportHorizontalPadding = 4.5f;
    public float boxViewportVerticalPadding = 4.5f;

    private bool cameraTrackingRequested = true;
    public float cameraLerpDuration = 1f;
    private float lerpPosition;
    private Rect lastBoxRect;
    
	// Use this for initialization
	void Start () {
        Utilities.Assert(templateBox != null);
        templateBox.gameObject.SetActive(false); // We only instantiate copies of the template, and won't allow them to be activated via Trigger().
	}

    public void Trigger(bool activated)
    {
        if (!activated) return;

        if (existingBox != null)
        {
            // The previous box goes first so only one box exists.
            existingBox.Kill(false); // No particle effect.
        }

        // The template is active only during instantiation, so the clone starts active while the
        // template stays disabled.
        templateBox.gameObject.SetActive(true);
        var clone = LevelManager.Instance().SafeInstantiate<FaceBox>(templateBox);
        templateBox.gameObject.SetActive(false);

        if (invertedGravity)
        {
            clone.gravityHorizontal = GlobalEnums.GravityMode.Inverted;
            clone.gravityVertical = GlobalEnums.GravityMode.Inverted;
        }
        clone.Respawn((Vector2)transform.position);
        existingBox = clone;
    }

    public bool IsCameraTracked()
    {
        // The box spawner should be camera-tracked at least as long as it is moving
        // the camera toward itself, even when its box spawns as soon as possible.

        if (lerpPosition > Mathf.Epsilon) return true;

        if (!cameraTrackingRequested || existingBox == null)
        {
            return false;
        }
        return true;
    }

    public void SetCameraTracked(bool value)
    {
        cameraTrackingRequested = value;
    }

    public Rect GetCameraArea(Vector2 mainCameraTargetPosition)
    {
        // lerpPosition ramps between 0 and 1 over cameraLerpDuration seconds, and only while this
        // method is called.
        float targetLerpPosition = (cameraTrackingRequested && existingBox != null) ? 1f : 0f;
        lerpPosition = Mathf.MoveTowards(lerpPosition, targetLerpPosition, Time.deltaTime / cameraLerpDuration);

        Rect boxRect;
        if (existingBox != null)
        {
            var bounds = existingBox.GetComponent<Collider2D>().bounds;
            boxRect = Rect.MinMaxRect(bounds.min.x, bounds.min.y, bounds.max.x, bounds.max.y);
            lastBoxRect = boxRect;
        }
        else
        {
            // The last rect is kept so the camera can ease back from where the box was.
            boxRect = lastBoxRect;
        }
        // 0 centers on the main camera target and 1 centers on the box.
        boxRect.center = Vector2.Lerp(mainCameraTargetPosition, boxRect.center, lerpPosition);
        
        return boxRect.Expand(boxViewportHorizontalPadding, boxViewportVerticalPadding);
    }

    // This class' SaveState and RestoreState functions are called
    // deterministically during saving and ordinary loading, and so
    // they do not need to worry about recording extra information 
    // for that purpose.

    public void SaveObjectState(BinaryWriter writer)
    {
        // Only the box reference is saved. lerpPosition and cameraTrackingRequested are not.
        writer.WriteReference<FaceBox>(existingBox);
    }

    public void RestoreObjectState(BinaryReader reader)
    {
        existingBox = reader.ReadReference<FaceBox>();
    }
}
