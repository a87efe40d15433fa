/*
 * On entering the death state, sets canMove back to true on the parent EnemyMove, only for
 * animators that also carry HipsterBasicEvents.
 */
using UnityEngine;

public class DeathState : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<HipsterBasicEvents>() == null)
            return;

        EnemyMove move = animator.GetComponentInParent<EnemyMove>();
        if(move != null)
        {
            move.canMove = true;
        }
    }
}
