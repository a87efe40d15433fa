/*
 * Tells the parent EnemyBossMove that its move loop has started, whenever this state is entered.
 */
using UnityEngine;

public class BossMoveLoopState : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<EnemyBossMove>().OnMoveLoopStarted();
    }
}
