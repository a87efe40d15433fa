/*
 * Asks the parent's BossLogic to pick its next state once per visit to this animator state. A pick
 * is tried on enter and then on each update until the chosen state is something other than None.
 * That state is cached, and exit resets the cache so the next visit picks again.
 */
using UnityEngine;

public class BossMainState : StateMachineBehaviour
{
    private BossState currentState;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // While a state other than None is cached, further enters and updates do nothing.
        if (currentState != BossState.None)
            return;

        GameObject boss = animator.transform.parent.gameObject;
        if (boss != null)
        {
            BossLogic logic = boss.GetComponent<BossLogic>();
            if (logic != null)
            {
                logic.SetNextState();
                currentState = logic.CurrentState;
            }
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (currentState != BossState.None)
            return;
        
        GameObject boss = animator.transform.parent.gameObject;
        if (boss != null)
        {
            BossLogic logic = boss.GetComponent<BossLogic>();
            if (logic != null)
            {
                logic.SetNextState();
                currentState = logic.CurrentState;
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clearing the cache here lets the next entry call SetNextState again.
        currentState = BossState.None;
    }
}
