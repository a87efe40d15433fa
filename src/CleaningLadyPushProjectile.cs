/*
 * On hitting an object with the target tag, it spawns the hit projectiles first and then runs the
 * normal collision handling.
 */
using UnityEngine;

public class CleaningLadyPushProjectile : Projectile {

    protected override void HandleCollision(Collider2D col)
    {
        if (hitProjectiles.Length > 0 && (col.tag == targetTag.ToString()))
        {
            InstantiateNextProjectiles(hitProjectiles, col);
        }
        base.HandleCollision(col);
    }

}
