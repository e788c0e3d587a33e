/*
 * Animator state behaviour that, on entering its state, calls StopPlayerSteps on the
 * PlayerSoundEvents of the animator's object.
 */
using UnityEngine;

public class StopPlayerStep : StateMachineBehaviour 
{
	override public void OnStateEnter
		(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.gameObject.GetComponent<PlayerSoundEvents>().StopPlayerSteps();
	}
}
