/*
 * Notifies the KaratekaEvents on the animator's object, if it has one, both when a sub-state
 * machine is entered and when it is left.
 */
using UnityEngine;

public class BicycleState : StateMachineBehaviour
{
    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        var ke = animator.GetComponent<KaratekaEvents>();
        if (ke != null) {
            ke.BicycleFinished();
        }
    }
    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        var ke = animator.GetComponent<KaratekaEvents>();
        if (ke != null) {
            ke.BicycleFinished();
        }
    }
}
