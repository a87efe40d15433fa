/*
 * Handles the boss's fall state. CreateAlarm spawns whichever alarm and statue hint prefabs are
 * set, and StopAlarm destroys those instances and spawns the off hint. ResetShootCount only
 * restores the count, without the base class's start trigger or start event.
 */
using UnityEngine;

public class BossJukeboxFall : BossJukeboxShoot
{
	public GameObject fallAlarmPrefab;
	public GameObject statueHintPrefab;
	public GameObject statueHintOffPrefab;
	private GameObject fallAlarmInstance;
	private GameObject statueHintInstance;
	private GameObject statueHintOffInstance;

	public void CreateAlarm()
	{
		if (fallAlarmPrefab != null)
		{
			fallAlarmInstance = GameObject.Instantiate(fallAlarmPrefab);
		}
		
		if (statueHintPrefab != null)
		{
			statueHintInstance = GameObject.Instantiate(statueHintPrefab);
		}
	}

	public void StopAlarm()
	{
		if (fallAlarmInstance != null)
		{
			Destroy(fallAlarmInstance);
		}

		if (statueHintInstance != null)
		{
			Destroy(statueHintInstance);
		}

		if (statueHintOffPrefab != null)
		{
			statueHintOffInstance = GameObject.Instantiate(statueHintOffPrefab);
		}
	}

	#region BossState
	override public BossState state
	{
		get { return BossState.Fall; }
	}
	#endregion

	#region BossJukeboxShootCallee
	override public void OnShoot()
	{
		// Unlike the base, the count is never decremented here and no shoot, stop or trigger
		// events fire, so after a nonzero reset every call shoots.
		if (_shootCount == 0)
		{
			return;
		}

		if (shootMode == ShootMode.All)
		{
			foreach (GameObject projectile in projectiles)
			{
				Instantiate(projectile, this.transform.position, Quaternion.identity);
			}
		}
		else
		{
			Instantiate(projectiles[currentProjectileIndex++], this.transform.position, Quaternion.identity);
			currentProjectileIndex %= projectiles.Length;
		}
	}
	#endregion

	#region BossShootState
	override public void ResetShootCount()
	{
		_shootCount = shootCount;
	}
	#endregion
}
