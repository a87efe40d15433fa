/*
 * Animator state behaviours for a walking enemy. The fast and stop states add a move modifier to
 * the EnemyStats on the animator's object or a parent, and remove it on exit. The normal walk
 * state resets WalkIndex to 0 after a number of loops.
 */
using UnityEngine;

/// <summary>
/// WhatRun is applied only while this state is active, added on enter and removed on exit.
/// </summary>
public class what_walk_fast_state : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		EnemyStats es = animator.GetComponentInParent<EnemyStats>();
		es.moveModifier.AppendModifier(ModifiedState.WhatRun);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		EnemyStats es = animator.GetComponentInParent<EnemyStats>();
		es.moveModifier.RemoveModifier(ModifiedState.WhatRun);
	}
}

public class what_walk_normal_state : StateMachineBehaviour {

		public int numLoops;

	int walk_index_int = Animator.StringToHash("WalkIndex");

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// The integer part of normalizedTime counts completed loops. With numLoops 2, WalkIndex
		// resets once the time passes 2, for example at 2.1.
		if(stateInfo.normalizedTime > numLoops){
			animator.SetInteger(walk_index_int,0);
		}
			
	}

}

/// <summary>
/// WhatStop is added here but removed by what_walk_stop_end_state when its own state exits, so it
/// stays through every state in between.
/// </summary>
public class what_walk_stop_begin_state : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EnemyStats es = animator.GetComponentInParent<EnemyStats>();
        es.moveModifier.AppendModifier(ModifiedState.WhatStop);
    }
}

public class what_walk_stop_end_state : StateMachineBehaviour {
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EnemyStats es = animator.GetComponentInParent<EnemyStats>();
        es.moveModifier.RemoveModifier(ModifiedState.WhatStop);
    }
}
