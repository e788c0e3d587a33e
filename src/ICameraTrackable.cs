using UnityEngine;

/// <summary>
/// An object that CameraController keeps in frame while it is tracked.
/// </summary>
public interface ICameraTrackable
{
	bool IsCameraTracked();
	void SetCameraTracked(bool value);
	Rect GetCameraArea(Vector2 mainCameraTargetPosition);
}
