/*
 * Spawns and engages powerupPrefab on this object repeatedly: first after three seconds, then once
 * each time cooldown seconds have passed.
 */
using UnityEngine;

public class PowerupSpawner : MonoBehaviour {

    public GameObject powerupPrefab;
    public float cooldown;
    private float cd;

	void Start () {
        cd = 3;
	}
	
	void Update () {
	    if (cd > 0) {
            cd -= Time.deltaTime;
        } else {
            cd = cooldown;
            GameObject instance = Instantiate(powerupPrefab);
            instance.GetComponent<Powerup>().Engage(this.gameObject, this.transform.position);
        }
	}

}
