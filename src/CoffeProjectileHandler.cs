using UnityEngine;

public class CoffeProjectileHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    GetComponent<TowerShoot>().projectileCreatedEvent += OnProjectileCreated;
	}

    /// <summary>
    /// Each projectile is destroyed when the tower's special begins; the subscription removes
    /// itself then.
    /// </summary>
    void OnProjectileCreated(GameObject projectile)
    {
        TowerSpecial special = transform.parent.GetComponent<TowerSpecial>();
        TowerSpecial.EventHandler onBegin = null;
        onBegin = delegate(Object caller)
        {
            special.specialBeginEvent -= onBegin;
            Destroy(projectile);
        };
        special.specialBeginEvent += onBegin;
    }
}
