using UnityEngine;

/// <summary>
/// Default camera target: its object's collider bounds (or its position when it has no collider)
/// grown by the paddings on each side. Tracked until told otherwise.
/// </summary>
public class CameraTracker : MonoBehaviour, ICameraTrackable
{
	public float horizontalPadding;
	public float verticalPadding;

	bool tracked = true;

	public bool IsCameraTracked()
	{
		return tracked;
	}

	public void SetCameraTracked(bool value)
	{
		tracked = value;
	}

	public Rect GetCameraArea(Vector2 mainCameraTargetPosition)
	{
		Collider2D col = GetComponent<Collider2D>();
		Rect area = col ? Rect.MinMaxRect(col.bounds.min.x, col.bounds.min.y, col.bounds.max.x, col.bounds.max.y)
			: new Rect(transform.position.x, transform.position.y, 0f, 0f);
		return area.Expand(horizontalPadding, verticalPadding);
	}
}
