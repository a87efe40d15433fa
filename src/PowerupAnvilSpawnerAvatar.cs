/*
 * Spawns an anvil as a child every cooldown seconds, starting on the first frame because cd begins
 * at zero, and engages each anvil's ProjectileAnvilAvatar on hitPart's object and position.
 */
using UnityEngine;

public class PowerupAnvilSpawnerAvatar : MonoBehaviour {
    public Transform hitPart;
    public GameObject anvilPrefab;
    public float cooldown;

    private float cd;

    void Start() {
        cd = 0;
    }

    void Update() {
        if (cd > 0) {
            cd -= Time.deltaTime;
        } else {
            cd = cooldown;
            GameObject anvil = GameObject.Instantiate(anvilPrefab);
            anvil.transform.SetParent(transform, false);
            anvil.GetComponent<ProjectileAnvilAvatar>().Engage(hitPart.gameObject, hitPart.position);
        }
    }
}
