/*
 * Applies powerupPrefab to every object tagged targetTag, spawning one instance per object and
 * engaging it at that object's position; Engage always reports success.
 */
using UnityEngine;

public class PowerupMultiTarget : Powerup {
	public Tags targetTag;
	public GameObject powerupPrefab;

	public override bool Engage (GameObject go, Vector3 targetPos) {
		base.Engage (go, targetPos);

		GameObject[] allEnemies = GameObject.FindGameObjectsWithTag (targetTag.ToString());
		foreach (GameObject enemy in allEnemies) {
			ApplyPowerup (enemy);
		}

		RaiseEngagedEvent (true);
		return true;
	}

	/// <summary>
	/// Virtual, so a subclass can change what is done to each found object.
	/// </summary>
	public virtual void ApplyPowerup (GameObject go) {
        GameObject instance = Instantiate(powerupPrefab);
        instance.GetComponent<Powerup>().Engage(go, go.transform.position);
    }

}
