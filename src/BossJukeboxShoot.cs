using UnityEngine;


/// <summary>
/// Base gun state. ResetShootCount arms a volley of shootCount shots and each OnShoot fires one of
/// them.
/// </summary>
public class BossJukeboxShoot : Pausable, IBossState
{
	public ShootMode		shootMode;
	public int				shootCount;      // Shoot n times at start of each wave
	protected int				_shootCount;      // Shoot n times at start of each wave
	public bool				detectTarget;
	public GameObject[]		projectiles;
	protected int				currentProjectileIndex = 0;

	private int				start_shoot_trg = Animator.StringToHash("StartShooting");
	private int				stop_shoot_trg = Animator.StringToHash("StopShooting");

	// Events
	public delegate void ShootEventHandler();
	public event ShootEventHandler shootEvent;
	public delegate void StateHandler(object caller);
	public event StateHandler stateStartEvent;
	public event StateHandler stateStopEvent;

	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	#region BossState
	virtual public BossState state
	{
		get { return BossState.Shoot; }
	}
	#endregion

	protected virtual void Init()
	{
		// Zero means unarmed, so OnShoot calls made before ResetShootCount fire nothing.
		_shootCount = 0;
	}

	#region BossShootState
	virtual public void ResetShootCount()
	{
		_shootCount = shootCount;

		//send SetTrigger
		StateMachine owner = GetComponentInParent<StateMachine>();
		// Needs a StateMachine on this object or one of its parents.
		owner.SetTrigger(start_shoot_trg);

		if (stateStartEvent != null)
		{
			stateStartEvent(this);
		}
	}
	#endregion

	#region BossJukeboxShootCallee
	virtual public void OnShoot()
	{
		if (_shootCount == 0)
		{
			return;
		}

		if (shootEvent != null)
		{
			shootEvent();
		}

		// All fires every projectile prefab on each call. Otherwise it fires one per call
		// in array order and wraps around.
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
		
		// The stop trigger and stateStopEvent fire only on the call that takes the count from 1 to
		// 0. With shootCount 3 that is the third OnShoot.
		if (--_shootCount == 0)
		{
			StateMachine owner = GetComponentInParent<StateMachine>();
			owner.SetTrigger(stop_shoot_trg);

			stateStopEvent(this);
		}
	}
	#endregion
}
