/*
 * When this state is entered, removes the BalloonRide move modifier from the parent EnemyStats,
 * but only for animators that have a Trendsetter component and whose HasDetachment bool is false.
 */
using UnityEngine;

public class BalloonRide1State : StateMachineBehaviour
{
    private readonly int boolHasDet = Animator.StringToHash("HasDetachment");

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<Trendsetter>() == null)
            return;

        EnemyStats stats = animator.GetComponentInParent<EnemyStats>();

        if(stats != null && animator.GetBool(boolHasDet) == false)
        {
            stats.moveModifier.RemoveModifier(ModifiedState.BalloonRide);
        }
    }
}
