/*
 * When a stage sends OnStageWait, sets the EndingShatterGravity on the same object to newGravity.
 */
using UnityEngine;

public class EndingChangeShatterGravity : MonoBehaviour
{
	public Vector3 newGravity;

	void OnStageWait()
	{
		this.gameObject.GetComponent<EndingShatterGravity>().gravity = newGravity;
	}
}
