/*
 * Puts each fired projectile at the tower's origin as its child, after GenericShoot has engaged
 * it.
 */
using UnityEngine;

public class TowerShootParent : TowerShoot
{
    protected override void EngageProjectile(GameObject go)
    {
        base.EngageProjectile(go);

        // The world position is zeroed and then parented with worldPositionStays false, so the
        // local position becomes zero and the projectile sits at the tower's origin.
        go.transform.position = Vector3.zero;
        go.transform.SetParent(transform, false);
    }
}
