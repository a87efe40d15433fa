/*
 * On entering the walk state, lets the EnemyMove on the animator's object or a parent move, if one
 * exists. It then sets WalkIndex to a random 1, 2 or 3.
 */
using UnityEngine;


public class WhatMoveWalkState : StateMachineBehaviour {

	int walk_index_int = Animator.StringToHash("WalkIndex");

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		EnemyMove em = animator.GetComponentInParent<EnemyMove>();
		if(em != null){
			em.canMove = true;		
            
		}
		animator.SetInteger(walk_index_int,Random.Range(1,4));
	}
}
