using UnityEngine;

public class CoffeProjectileHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    TowerShoot ttbr = GetComponent<TowerShoot>();
	    ttbr.projectileCreatedEvent += new GenericShoot.ProjectileCreatedHandler(OnProjectileCreated);
	}

    /// <summary>
    /// Each projectile is destroyed when the tower's special begins; the subscription is never
    /// removed.
    /// </summary>
    void OnProjectileCreated(GameObject projectile)
    {
        TowerSpecial special = transform.parent.GetComponent<TowerSpecial>();
        special.specialBeginEvent += delegate(Object caller)
        {
            Destroy(projectile);
        };
    }
}
