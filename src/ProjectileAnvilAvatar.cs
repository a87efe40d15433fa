using UnityEngine;

/// <summary>
/// The anvil of the power's preview: it falls like the real one but hurts nothing.
/// </summary>
public class ProjectileAnvilAvatar : Projectile
{
    protected override void HandleEnemyHit(GameObject enemy)
    {
    }
}
