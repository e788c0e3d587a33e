/*
 * Replaces level completion with a fade to black and a completion sound. When the fade finishes,
 * it teleports the player, optionally moves the camera, clears the gate flags so the gate can be
 * used again, and fades back in.
 */
using UnityEngine;

public class ExitGateAcceptanceAlternative : ExitGate
{
	public Camera mainCamera;
	public Transform teleportPos;
	public Vector2 nextCameraPos;
	
	protected override void OnExit()
	{
		CameraFade.FadeOut(0f, 2f, 0.5f, Color.black, FadeIn);
		AudioManager.Instance().Play2D("level-complete", 1f, 1f);
	}
	
	private void FadeIn()
	{
		player.transform.position = teleportPos.position;
		
		if (mainCamera)
		{
			mainCamera.transform.position = new Vector3(	nextCameraPos.x,
															nextCameraPos.y,
															mainCamera.transform.position.z);
		}
		// The player left the gate by teleport, before any physics step could tell it.
		touched = false;
		// Clearing wasActivated lets Exit fire again on a later visit.
		wasActivated = false;
        
        CameraFade.FadeIn(0f, 2f, 0.5f, Color.clear, null);
	}
}
