/*
 * Schedules one enemy spawn inside a wave: after a countdown it instantiates the enemy once, at a
 * random spawn point chosen from those whose flag is set. The owner calls SetSpawners first,
 * because Spawn reads children of that object. InitCooldown loads the countdown; without it cd
 * stays 0 and the first tick spawns. If prefab is empty, the enemy comes from the current enemy
 * database, indexed by enemyType.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[Serializable]
public class EnemyDescriptor
{
    public EnemyTypes enemyType;
    public GameObject prefab;
    public float cooldown;
    /// <summary>
    /// Countdown loaded from cooldown by InitCooldown and reduced by CheckDelayAndSpawn.
    /// </summary>
    private float cd;
    /// <summary>
    /// Parent whose children 0 to 4 correspond to the spawner0 to spawner4 flags.
    /// </summary>
    GameObject spawners;
    public bool spawner0;
    public bool spawner1;
    public bool spawner2;
    public bool spawner3;
    public bool spawner4;
    /// <summary>
    /// Set once a spawn is attempted, even if the prefab lookup gives null, so the descriptor never
    /// spawns twice.
    /// </summary>
    public bool spawned;

    GameObject Spawn()
    {
        // Collects the child transform of every spawner whose flag is set.
        List<Transform> activatedSpawners = new List<Transform>();
        if (spawner0)
        {
            activatedSpawners.Add(spawners.transform.GetChild(0));
        }
        if (spawner1)
        {
            activatedSpawners.Add(spawners.transform.GetChild(1));
        }
        if (spawner2)
        {
            activatedSpawners.Add(spawners.transform.GetChild(2));
        }
        if (spawner3)
        {
            activatedSpawners.Add(spawners.transform.GetChild(3));
        }
        if (spawner4)
        {
            activatedSpawners.Add(spawners.transform.GetChild(4));
        }

        // Int Range excludes the upper bound, so this gives 0..Count-1; with no spawner flag set
        // Count is 0 and indexing the empty list throws.
        int idx = UnityEngine.Random.Range(0, activatedSpawners.Count);
        Transform spawner = activatedSpawners[idx];

        GameObject enemyPrefab = prefab;
        if (enemyPrefab == null)
        {
            enemyPrefab = Singleton<GameLogic>.Instance.CurrentEnemyDatabase.database.database[(int)enemyType];
        }
        if(enemyPrefab == null){
            return null;
        }

        EnemySpawnerField enemySpawnerField = spawner.GetComponent<EnemySpawnerField>();
        return GameObject.Instantiate(enemyPrefab, enemySpawnerField.SpawnPosition, spawner.rotation);
    }

    public GameObject CheckDelayAndSpawn(float deltaTime)
    {
        
      if(spawned){ return null; }

        // The spawn happens on the first call after cd has reached zero or below. For example,
        // with cooldown 1 and deltaTime 0.4, cd goes 0.6, 0.2, then -0.2, and the fourth call
        // spawns.
        if (cd > 0f)
        {
            cd -= deltaTime;
        }
        else
        {
            // Marked before Spawn runs, so a null result is not retried on later frames.
            spawned = true;
          return Spawn();
        }
        return null;
    }

    public void SetSpawners(GameObject sp)
    {
        spawners = sp;
    }

    public void InitCooldown()
    {
        cd = cooldown;
    }
}
