/*
 * Runs an enemy wave alongside a boss. Activate finds the boss among Enemy-tagged objects,
 * subscribes to its death and picks a random enemy set from bossWaves, which must not be empty.
 * ConditionSatisfied ends the wave when no boss was found, when the boss's stage name no longer
 * matches stage, or after the boss's death once damage reaches the condition. Otherwise, each time
 * damage reaches the condition, it rolls a new set and resets the counters, so the wave repeats.
 */
using UnityEngine;

[System.Serializable]
public class BossWaveEntry
{
	public EnemyDescriptor[] enemyTypes;
}

public class BossWave :  Wave
{

	public string stage;
	public BossWaveEntry[] bossWaves;

	private EnemyDescriptor[] enemyTypes;
	private BossLogic bossLogic;
	private bool bossKilled = false;

	public BossLogic GetBoss()
	{
		return bossLogic;
	}

	private BossLogic FindBoss()
	{
		GameObject[] enemies = Helpers.FindGameObjectsWithTag(Tags.Enemy);
		foreach (GameObject enemy in enemies)
		{
			BossLogic boss = enemy.GetComponent<BossLogic>();
			if (boss != null)
			{
				return boss;
			}
		}

		return null;
	}

	protected override void Init () 
	{
		base.Init();
	}

	public override bool ConditionSatisfied()
	{
		if (!isActivated)
		{
			return false;
		}

		if (!bossKilled && bossLogic == null)
		{
			return true;
		}

		if (bossLogic.CurrentStageLogic == null)
		{
			return false;
		}

		if (!bossKilled && bossLogic.CurrentStageLogic.stageName != stage)
		{
			return true;
		}

		if (bossKilled && currentDemage >= demageCondition)
		{
			return true;
		}
		
		if (currentDemage >= demageCondition)
		{
			//random choose -> set

			currentEnemyTypes = bossWaves[Random.Range(0, bossWaves.Length)].enemyTypes;

			// A new roll starts from zero damage and column with no spawned record, and accHealth
			// becomes the total prefab health of the new set.
			currentDemage = 0;
			currentColumn = 0;	
			spawned.Clear();
			accHealth = 0;

			foreach (EnemyDescriptor enemy in currentEnemyTypes)
			{
				//reset
				enemy.spawned = false;
				enemy.SetSpawners(spawners);

				if (enemy.prefab)
				{
					Health enemyHealth = enemy.prefab.GetComponent<Health>();
					accHealth += enemyHealth.CurrentHealth;

					enemy.InitCooldown();
				}

			}	
		}

		return false;
	}

	public override void Activate()
	{
		base.Activate();

		bossLogic = FindBoss();
		
		if (bossLogic != null)
		{
			bossLogic.deathEvent += OnBossDeath;
		}


		//random choose -> set

		currentEnemyTypes = bossWaves[Random.Range(0, bossWaves.Length)].enemyTypes;

		foreach (EnemyDescriptor enemy in currentEnemyTypes)
		{
			//reset
			enemy.SetSpawners(spawners);

			if (enemy.prefab)
			{
				Health enemyHealth = enemy.prefab.GetComponent<Health>();
				accHealth += enemyHealth.CurrentHealth;
				
				enemy.InitCooldown();
			}
		}
	}

	private void OnBossDeath(Object caller)
	{
		bossKilled = true;

		// Lowering the condition to 1 lets the wave end after any further damage.
		demageCondition = 1;
	}

}
