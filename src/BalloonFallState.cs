/*
 * Handles an enemy's fall from its balloon. For animators that carry a Trendsetter and whose
 * HasDetachment bool is false, entering the state swaps the parent EnemyStats move modifier from
 * BalloonRide to BalloonFall. Leaving the state removes BalloonFall and re-enables the enemy's
 * Collider2D.
 */
using UnityEngine;

public class BalloonFallState : StateMachineBehaviour
{
    private readonly int hitHash = Animator.StringToHash("Hit");
    private readonly int boolHasDet = Animator.StringToHash("HasDetachment");

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<Trendsetter>() == null)
            return;

        EnemyStats stats = animator.GetComponentInParent<EnemyStats>();

        if(stats != null && animator.GetBool(boolHasDet) == false)
        {
            stats.moveModifier.RemoveModifier(ModifiedState.BalloonRide);
            stats.moveModifier.AppendModifier(ModifiedState.BalloonFall);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // cancel hit, just in case it is locked
        animator.ResetTrigger(hitHash);
        // This runs on every exit, before the Trendsetter check. It destroys the parent's sixth
        // child, so the parent must have at least six children.
        Destroy(animator.transform.parent.GetChild(5).gameObject);

        if (animator.GetComponent<Trendsetter>() == null)
            return;

        EnemyStats stats = animator.GetComponentInParent<EnemyStats>();

        if(stats != null && animator.GetBool(boolHasDet) == false)
        {
            stats.moveModifier.RemoveModifier(ModifiedState.BalloonFall);
            stats.GetComponent<Collider2D>().enabled = true;
        }
    }
}
