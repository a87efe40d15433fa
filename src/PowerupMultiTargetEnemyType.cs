/*
 * Applies a different power-up to each Enemy-tagged object, chosen by enemy type. The prefab is
 * read from powerupPrefabs.database at the index given by the type's integer value, so a type with
 * value 2 uses entry 2. Enemies without EnemyStats and null entries are skipped.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PowerupMultiTargetEnemyType : Powerup {
    public EnemyDatabaseList powerupPrefabs;
    
    public override bool Engage(GameObject go, Vector3 goPos) {

        GameObject[] allEnemies = GameObject.FindGameObjectsWithTag(Tags.Enemy.ToString());
        foreach (GameObject enemy in allEnemies) {
            EnemyStats stats = enemy.GetComponent<EnemyStats>();
            if (stats == null) continue;
            
            GameObject goPrefab = powerupPrefabs.database[(int)stats.type];
            if (goPrefab != null) {
                GameObject instance = Instantiate(goPrefab);
                Powerup powerup = instance.GetComponent<Powerup>();
                powerup.Engage(enemy, enemy.transform.position);
            }
        }

        // The base Engage runs only after the per-enemy power-ups, and its result is the one
        // reported.
        bool validEngage = base.Engage(go, goPos);
        RaiseEngagedEvent (validEngage);
        return validEngage;
    }
}
