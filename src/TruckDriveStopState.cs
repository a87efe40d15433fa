/*
 * Entering the stop state sets the parent Projectile's direction to zero and re-initializes it.
 */
using UnityEngine;

public class TruckDriveStopState : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Projectile tProjectile = animator.GetComponentInParent<Projectile>();

        tProjectile.initialDirection = Vector3.zero;
        tProjectile.InitializeDirection();

    }

  
}
