using UnityEngine;

/// <summary>
/// The jukebox boss's thrown apple: an arc onto the chosen tile; the alert marking that tile goes
/// with it.
/// </summary>
public class ProjectileJukebox1 : ProjectileParabolic
{
    public GameObject alertInstance;

    public override void DestroyProjectile()
    {
        if (alertInstance != null)
            Destroy(alertInstance);
        base.DestroyProjectile();
    }
}
