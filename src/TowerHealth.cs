/*
 * Tracks a tower's hit points and runs its death. Start adds a GenericDeath whose event goes to
 * the tower manager's OnTowerDestroyed. Each hit taken while not invincible lowers health and
 * updates the wound visuals. Reaching zero or below plays a death animation, optionally queues a
 * respawn, frees the tile, strips physics and shooting, and raises the death event.
 */
using UnityEngine;

public class TowerHealth : Health
{
	public int initialHealth;
	public bool isInvincible;
	StateMachine stateMachine;
	/// <summary>
	/// Animator parameter names are hashed once, so the state machine calls pass integer ids.
	/// </summary>
	private int deathIndex_int = Animator.StringToHash("DeathIndex");
	private int death_trg = Animator.StringToHash("Death");
	GenericDeath ge;

    public int health;

	public override int InitialHealth
	{
		get
		{
			return initialHealth;
		}
	}
	
	public override int CurrentHealth
	{
		get
		{
			return health;
		}
	}

	public override event HitHandler hitEvent;

	public override float NormalizedHealth
	{
		get
		{
			// For example, 30 of 100 gives 0.3; overkill drives it below zero, as -10 of 100 gives
			// -0.1.
			return (health) * 1.0f / initialHealth;
		}
	}

	// Use this for initialization
	void Start () 
	{
		ge = gameObject.AddComponent<GenericDeath>();
		stateMachine = GetComponent<StateMachine>();
		isInvincible = false;
		health = initialHealth;
		ge.deathEvent += Singleton<GameLogic>.Instance.towerManager.OnTowerDestroyed;	
	}
	
	public override void ConsumeHealth(int damage)
	{
		if(!isInvincible)
		{
			health -= damage;
			GetComponentInChildren<TowerWounds>().ActivateWound(NormalizedHealth);
			if(health <= 0)
			{
				// The integer Random.Range excludes its upper bound, so the index is 1 or 2.
				int deathAnimIndex = Random.Range(1, 3);
				stateMachine.SetInteger(deathIndex_int, deathAnimIndex);
				stateMachine.SetTrigger(death_trg);
				TowerTile tileRef = GetComponent<TowerTile>();
				if(Singleton<GameLogic>.Instance.CurrentLevelDescriptor.respawnTowers)
				{
					// The respawner is a new standalone object carrying the delay, the tower type
					// and the tile's column and row, taken from the tile's rounded local x and y.
					GameObject spawnPoint = new GameObject();
					SpawnTower spawnTower = spawnPoint.AddComponent<SpawnTower>();
					spawnTower.delay = Singleton<GameLogic>.Instance.GlobalDescriptor.respawnTowerDelay;
					spawnTower.towerType = GetComponent<TowerStats>().towerType;
					spawnTower.tileColumn = Mathf.RoundToInt(tileRef.currentTile.transform.localPosition.x);
					spawnTower.tileRow = Mathf.RoundToInt(tileRef.currentTile.transform.localPosition.y);
				}
				if(tileRef && tileRef.currentTile)
				{
					// Clearing the tile lets another tower be placed there.
					tileRef.currentTile.tower = null;
					tileRef.currentTile.isTaken = false;
				}
				Destroy(GetComponent<Rigidbody2D>());
				GetComponent<Collider2D>().enabled = false;
				Destroy(GetComponent<TowerShoot>());
				ge.CallDeathEvent();
			}	
		}
	}

	public override void OnHit()
	{
		if(hitEvent != null)
		{
			hitEvent(this);
		}
	}
	public void RestoreHealth()
	{
		health = initialHealth;
	}
}
