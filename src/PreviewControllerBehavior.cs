/*
 * Animator state behaviour that, when its state exits, tells the PreviewController on the same
 * GameObject that the preview slide has finished.
 */
using UnityEngine;

public class PreviewControllerBehavior : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var controller = animator.gameObject.GetComponent<PreviewController>();
        controller.OnAnimationEnd();
    }
}
