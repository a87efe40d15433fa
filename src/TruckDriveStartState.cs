/*
 * When the drive-start animation state ends, the parent Projectile's direction is set to the right
 * and re-initialized. The animator's Index is then set to 1.
 */
using UnityEngine;

public class TruckDriveStartState : StateMachineBehaviour
{

    int index = Animator.StringToHash("Index");
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Projectile tProjectile = animator.GetComponentInParent<Projectile>();

        tProjectile.initialDirection = Vector3.right;
        tProjectile.InitializeDirection();

        animator.SetInteger(index, 1);
    }
}
