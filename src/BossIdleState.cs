/*
 * Calls EndIdle on the animator's BossJukeboxEvents when a sub-state machine is left.
 */
using UnityEngine;


public class BossIdleState : StateMachineBehaviour {

	override public void OnStateMachineExit(Animator animator, int stateMachinePathHash) {
		var e = animator.GetComponent<BossJukeboxEvents>();
		e.EndIdle();
	}
}
