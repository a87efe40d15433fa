/*
 * Re-rolls the parent EnemyAvatar's index on state entry, only for an animator on an object named
 * Character.
 */
using UnityEngine;

public class HipsterAvatarRandomState : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(animator.transform.name == "Character")
            animator.GetComponentInParent<EnemyAvatar>().RandomizeIndex();
    }
}
