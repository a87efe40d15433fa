/*
 * On entering its animator state, sets AttackIndex to a random 1, 2 or 3, because the int
 * Random.Range excludes the upper bound.
 */
using UnityEngine;

public class WhatAttackState : StateMachineBehaviour {

    int attack_index_int = Animator.StringToHash("AttackIndex");

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.SetInteger(attack_index_int,Random.Range(1,4));
	}
}
