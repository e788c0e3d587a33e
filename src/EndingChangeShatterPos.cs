/*
 * When a stage sends OnStageWait, moves the sibling EndingStageData's shatterPos to newPos in
 * world space; UpdateStage uses it as the origin from the next call.
 */
using UnityEngine;

public class EndingChangeShatterPos : MonoBehaviour
{
	public Vector3 newPos;

	void OnStageWait()
	{
		this.GetComponent<EndingStageData>().shatterPos.position = newPos;
	}
}
