/*
 * Frames the main target together with every tracked object that currently reports itself as
 * tracked. It fits a rectangle around them, clips it to the level bounds, and grows it to a
 * minimum height and to the screen's aspect ratio. It then places the perspective camera at the Z
 * distance where that rectangle fills the view. Awake resolves the level bounds and the trackers,
 * adding a CameraTracker where an object has none. Start snaps the camera into place once,
 * FixedUpdate eases toward the framing every physics step, FocusTarget narrows the framing to the
 * main target alone, and JumpToTarget snaps immediately.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CameraController : MonoBehaviour, IResettable
{
	public GameObject mainTarget;
	private ICameraTrackable mainTargetTracker;
	
	public List<GameObject> autoTrackedObjects = new List<GameObject>();
	private List<ICameraTrackable> targets = new List<ICameraTrackable>();
	
	public BoxCollider2D cameraBounds;
	/// <summary>
	/// Default bounds, replaced by the cameraBounds collider's box when one is assigned.
	/// </summary>
	private Rect levelBounds = Rect.MinMaxRect(-1000, -1000, 1000, 1000);
	
	public float minViewportHeight = 22f;
	
	public float moveSpeed = 100f;
	public float zoomSpeed = 300f;
	public float smoothTime = 0.1f;
	private Vector2 moveVelocity = Vector2.zero;
	private float zoomVelocity;
	
	private bool focusTarget;
	
	private Camera myCamera;
	
	private void Awake()
	{
		myCamera = GetComponent<Camera>();
		
		// Enforces a floor of 22 units on the inspector value.
		minViewportHeight = Mathf.Max(minViewportHeight, 22f);
		
		if (cameraBounds != null)
		{
			levelBounds = new Rect(	cameraBounds.bounds.min.x, cameraBounds.bounds.min.y,
									cameraBounds.bounds.size.x, cameraBounds.bounds.size.y);
			cameraBounds.isTrigger = true; // Normally not a trigger for visibility.
		}
		else Debug.LogError("No CameraBounds collider assigned to Camera!");
		
		foreach (var trackedObject in autoTrackedObjects)
		{
			if (trackedObject == null)
			{
				Debug.LogWarning("CameraController has null objects in its tracked objects!");
				continue;
			}
			var tracker = trackedObject.GetInterfaceComponent<ICameraTrackable>();
			if (tracker != null)
			{
				targets.Add(tracker);
			}
			else
			{
				// An object without its own ICameraTrackable gets a default CameraTracker.
				targets.Add(trackedObject.AddComponent<CameraTracker>());
			}
		}
		
		// From here on, only the resolved trackers in targets are used.
		autoTrackedObjects = null;
		
		if (mainTarget == null)
		{
			// Looks for a MainPlayer and stores its GameObject. If none is found, only an error is
			// logged.
			Player main = FindObjectOfType<MainPlayer>();
			if (main != null)
			{
				mainTarget = main.gameObject;
			}
			else
			{
				Debug.LogError("Camera has no main target and a player could not be detected automatically.");
			}
		}
		
		mainTargetTracker = mainTarget.GetInterfaceComponent<ICameraTrackable>();
		if (mainTargetTracker == null)
		{
			// The default tracker for the main target gets padding of 15 horizontally and 12
			// vertically.
			CameraTracker newTracker = mainTarget.AddComponent<CameraTracker>();
			newTracker.horizontalPadding = 15f;
			newTracker.verticalPadding = 12f;
			mainTargetTracker = newTracker;
		}
		
		myCamera.backgroundColor = UnityEngine.Color.black;
		// Fixed values replace whatever the inspector set for the speeds and smoothing time.
		moveSpeed = 100f;
		zoomSpeed = 300f;
		smoothTime = 0.1f;
	}
	
	// Wait until everything is initialized!
	private void Start()
	{
		UpdateCameraPosition(true);
	}
	
	public void FocusTarget()
	{
		focusTarget = true;
	}
	
	public void JumpToTarget()
	{
		UpdateCameraPosition(true);
	}
	
	private void LateUpdate()
	{
		Utilities.DebugRect(levelBounds, Color.magenta, 0f);
	}

	private void FixedUpdate()
	{	
		UpdateCameraPosition(false);
	}

	/// <summary>
	/// Computes the target framing each call and either places the camera there at once or smooths
	/// toward it, keeping separate velocities for XY and Z.
	/// </summary>
	private void UpdateCameraPosition(bool forceImmediate)
	{
		// Create a bounding rectancle of all the tracked objects that we'd want to focus on.
		Rect focusRect = mainTargetTracker.GetCameraArea(transform.position);
		
		Vector2 cameraTargetPos = focusRect.center;
		if (focusTarget)
		{
			// With focusTarget set, the rectangle shrinks to a point at the main target's center,
			// so only the minimum height and aspect ratio decide the view.
			focusRect = new Rect(focusRect.center.x, focusRect.center.y, 0, 0);
		}
		else
		{
			foreach (ICameraTrackable target in targets)
			{
				if (target.IsCameraTracked())
				{
					// Other targets are measured relative to the main target's center rather than
					// the camera position.
					focusRect = focusRect.Encapsulate(target.GetCameraArea(cameraTargetPos));
				}
			}
		}
		
		// Now clip this box inside the level bounds.
		focusRect = focusRect.Clip(levelBounds);
		
		// Record the new focus point.
		Vector2 focusPoint = focusRect.center;
		
		// Expand the box to conform to a specific minimum vertical height.
		focusRect.height = Mathf.Max(focusRect.height, minViewportHeight);
		
		// Expand it even further to conform to the aspect ratio of the screen.
		focusRect.width = Mathf.Max(focusRect.width, minViewportHeight * myCamera.aspect);
		
		// Widens whichever side is short for the aspect ratio. For example, with aspect 16/9,
		// height 22 and width 50: 22 × 1.78 = 39.1 is less than 50, so the height becomes 50 /
		// 1.78 ≈ 28.1.
		if (focusRect.height * myCamera.aspect >= focusRect.width)
		{
			focusRect.width = focusRect.height * myCamera.aspect;
		}
		else
		{
			focusRect.height = focusRect.width / myCamera.aspect;
		}		
			
		// A view wider than the level is centered on the level. Otherwise its center is clamped so
		// both edges stay inside; for a level spanning x 0 to 100 and a view 40 wide, x is clamped
		// to the range 20 to 80.
		if (focusRect.width >= levelBounds.width)
		{
			focusPoint.x = levelBounds.center.x;
		}
		else
		{
			float extranous = focusRect.width / 2;
			focusPoint.x = Mathf.Clamp(focusPoint.x, levelBounds.xMin + extranous, levelBounds.xMax - extranous);
		}
		
		if (focusRect.height >= levelBounds.height)
		{
			focusPoint.y = levelBounds.center.y;
		}
		else
		{
			float extranous = focusRect.height / 2;
			focusPoint.y = Mathf.Clamp(focusPoint.y, levelBounds.yMin + extranous, levelBounds.yMax - extranous);
		}
		
		// Record the new camera focus rectangle.
		focusRect.center = focusPoint;
		
		// Debug here what the camera is trying to frame.
		Utilities.DebugRect(focusRect, Color.yellow, 0f);
		
		// Calculate the Z level of the camera.
		float camDist = -focusRect.height * 0.5f / Mathf.Tan(myCamera.fieldOfView * Mathf.PI / 360f);
		
		// SmoothDamp the camera pos to the new target.
		if (forceImmediate)
		{
			// Snapping clears both velocities so later smoothing carries no leftover motion.
			transform.position = new Vector3(focusPoint.x, focusPoint.y, camDist);
			moveVelocity = Vector2.zero;
			zoomVelocity = 0f;
		}
		else
		{
			Vector2 oldCamPos = transform.position;
			// XY and Z are smoothed separately, capped at moveSpeed and zoomSpeed respectively.
			Vector3 newCamPos = Vector2.SmoothDamp(oldCamPos, focusPoint, ref moveVelocity, smoothTime, moveSpeed);
			
			float camZ = transform.position.z;
			newCamPos.z = Mathf.SmoothDamp(camZ, camDist, ref zoomVelocity, smoothTime, zoomSpeed);
			transform.position = newCamPos;
		}
	}
	
	
	
	#region State Load/Save Functions
	/// <summary>
	/// The write order must match the read order in RestoreObjectState. Targets and bounds are not
	/// part of the saved state.
	/// </summary>
	public void SaveObjectState(BinaryWriter writer)
	{
		writer.Write(minViewportHeight);
		writer.Write(moveSpeed);
		writer.Write(zoomSpeed);
		writer.Write(smoothTime);
		writer.Write(moveVelocity);
		writer.Write(zoomVelocity);
		writer.Write(focusTarget);
	}

	public void RestoreObjectState(BinaryReader reader)
	{
		minViewportHeight = reader.ReadSingle();
		moveSpeed = reader.ReadSingle();
		zoomSpeed = reader.ReadSingle();
		smoothTime = reader.ReadSingle();
		moveVelocity = reader.ReadVector2();
		zoomVelocity = reader.ReadSingle();
		focusTarget = reader.ReadBoolean();
	}
	#endregion
}
