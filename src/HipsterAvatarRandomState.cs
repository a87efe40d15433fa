using UnityEngine;

public class HipsterAvatarRandomState : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        string n = animator.transform.name;
        // Only the object named Character randomizes, so renaming it disables this.
        if(n == "Character")
            animator.GetComponentInParent<EnemyAvatar>().RandomizeIndex();
    }
}
