/*
 * Turns the first touch into at most one swipe per touch. Update records where the touch began and
 * fires once the finger is minDistance pixels away from that point. End then reports the release
 * to the components on this object.
 */
using UnityEngine;

/// <summary>
/// Reads the first finger: once it has moved minDistance pixels it sends OnSwipeStart and
/// OnSwipe(Info) to this object, and OnNotHandlingSwipes when the finger lifts.
/// </summary>
public class SwipeGesture : MonoBehaviour
{
	public class Info
	{
		public enum Direction
		{
			None,
			Up,
			Down,
			Left,
			Right
		}

		public Direction intention = Direction.None;
	}

	public float minDistance = 50f;

	private Vector2 start;
	private bool tracking;
	private bool swiped;

	private void Update()
	{
		if (Input.touchCount == 0)
		{
			End();
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			start = touch.position;
			tracking = true;
			swiped = false;
		}
		// With minDistance 50, a move of (30, -40) has length 50 and fires. Since |30| is not more
		// than |-40| the swipe counts as vertical, and a negative y makes it Down.
		Vector2 delta = touch.position - start;
		if (tracking && !swiped && delta.magnitude >= minDistance)
		{
			swiped = true;
			Info info = new Info();
			// Equal x and y distances count as vertical.
			if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
				info.intention = delta.x > 0f ? Info.Direction.Right : Info.Direction.Left;
			else
				info.intention = delta.y > 0f ? Info.Direction.Up : Info.Direction.Down;
			SendMessage("OnSwipeStart", SendMessageOptions.DontRequireReceiver);
			SendMessage("OnSwipe", info, SendMessageOptions.DontRequireReceiver);
		}
		// End also runs from the zero-touch branch above, which covers a touch that disappears
		// without reaching Ended.
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			End();
		}
	}

	private void End()
	{
		// OnNotHandlingSwipes is sent on every release of a tracked touch, whether or not a swipe
		// fired. A touch whose Began phase was never seen is not tracked.
		if (tracking)
		{
			tracking = false;
			SendMessage("OnNotHandlingSwipes", SendMessageOptions.DontRequireReceiver);
		}
	}
}
