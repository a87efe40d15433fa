/*
 * Spawns a package projectile at the engaged object, engages it there, then returns this power-up
 * to powerupManager; it always reports success.
 */
using UnityEngine;

public class PowerupPackageSpawner : Powerup {
	public GameObject packagePrefab;

	public override bool Engage (GameObject go, Vector3 targetPos) {
		base.Engage (go, targetPos);

		GameObject instance = Instantiate (packagePrefab);
		instance.transform.position = go.transform.position;
		Projectile projectile = instance.GetComponent<Projectile> ();
		projectile.Engage (go, go.transform.position);

		Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup (this);
		RaiseEngagedEvent (true);
		return true;
	}
}
