using UnityEngine;

/// <summary>
/// Follows the story player, kept cameraOffset away from it.
/// </summary>
public class StoryCamera : MonoBehaviour
{
	public Transform target;
	public Vector2 cameraOffset;
	public float smoothTime = 0.3f;

	Vector3 velocity;

	void LateUpdate()
	{
		Vector3 goal = new Vector3(target.position.x + cameraOffset.x, target.position.y + cameraOffset.y, transform.position.z);
		transform.position = Vector3.SmoothDamp(transform.position, goal, ref velocity, smoothTime);
	}
}
