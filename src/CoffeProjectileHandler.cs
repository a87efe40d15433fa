using UnityEngine;

public class CoffeProjectileHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    TowerShoot ttbr = GetComponent<TowerShoot>();
	    ttbr.projectileCreatedEvent += new GenericShoot.ProjectileCreatedHandler(OnProjectileCreated);
	}

    /// <summary>
    /// Each projectile is destroyed when the tower's special turns on; the subscription is never
    /// removed.
    /// </summary>
    void OnProjectileCreated(GameObject projectile)
    {
        TowerEvents te = transform.parent.GetComponentInChildren<TowerEvents>();
        te.weaponSpecialOnEvent += delegate()
        {
            Destroy(projectile);
        };
    }
}
