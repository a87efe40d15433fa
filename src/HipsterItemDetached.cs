/*
 * Sets the animator's Detached bool to true whenever this state is entered.
 */
using UnityEngine;

public class HipsterItemDetached : StateMachineBehaviour {
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Detached", true);
    }
}
