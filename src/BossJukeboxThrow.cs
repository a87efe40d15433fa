using UnityEngine;

/// <summary>
/// Throw state. It picks the tile of a tower as the target and marks it with an alert. Each
/// ThrowApple then launches every projectile at that target.
/// </summary>
public class BossJukeboxThrow : MonoBehaviour, IBossState
{
    public GameObject       alertPrefab;
    private GameObject      alertInstance;
    public int				shootCount;      // Shoot n times at start of each wave
    private int				_shootCount;      // Shoot n times at start of each wave
    public bool				detectTarget;
	public GameObject[]		projectiles;
	private GameObject		_target;

	private int				start_throw_trg = Animator.StringToHash("StartThrowing");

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
    public BossState state
	{
        get { return BossState.Throw; }
    }
	#endregion

	protected virtual void Init()
	{
		_shootCount = 0;
	}

    #region BossShootState
    public void ResetShootCount()
	{
		_target = DetectTarget();

		// With no target, control goes back to BossLogic to pick another state, with no start
		// trigger or stateStartEvent (the start trigger BossLogic already set is cleared).
		if (_target == null)
		{
			GetComponentInParent<StateMachine>().ResetTrigger(start_throw_trg);
			GetComponentInParent<BossLogic>().SetNextState();
			return;
		}

		// A zero-length ray with a zero direction is a point query at the target position, limited
		// to layer mask 2048 (layer 11 only).
		RaycastHit2D hitCollider = Physics2D.Raycast(_target.transform.position, Vector2.zero, 0f, 2048);
		if (hitCollider.collider != null && alertPrefab != null)
        {
            alertInstance = GameObject.Instantiate(alertPrefab);
            // The alert is placed on the object whose collider was hit, not on the target itself.
            alertInstance.transform.position = hitCollider.collider.transform.position;
        }

        _shootCount = shootCount;

		//send SetTrigger
		StateMachine owner = GetComponentInParent<StateMachine>();
		owner.SetTrigger(start_throw_trg);

		stateStartEvent(this);
	}

	private GameObject DetectTarget()
	{
		GameObject target = null;

		// With detectTarget false this returns null, so ResetShootCount always falls back to
		// SetNextState.
		if (detectTarget)
		{
			GameObject[] towers = GameObject.FindGameObjectsWithTag(Tags.Tower.ToString());

			// Only one random tower is tried. If it is dead or has no TowerTile, there is no retry
			// and null is returned.
			int targetIdx = Random.Range(0, towers.Length);
			GameObject alive = towers[targetIdx];
			if (alive.GetComponent<Health>().CurrentHealth > 0)
			{
				TowerTile tile = alive.GetComponent<TowerTile>();
				if (tile != null)
				{
					target = tile.currentTile.gameObject;
				}
			}

			if (target == null)
			{
				//no target
				return null;
			}
		}

		return target;
	}
    #endregion

    #region BossJukeboxShootCallee
	public void ThrowApple()
	{
        if (shootEvent != null)
        {
            shootEvent();
        }

        foreach (GameObject projectile in projectiles)
        {
			GameObject apple = GameObject.Instantiate(projectile, this.transform.position, Quaternion.identity);

			ProjectileJukebox1 projectileJukebox1 = apple.GetComponent<ProjectileJukebox1>();
            if (projectileJukebox1 != null)
            {
                projectileJukebox1.Engage(_target, _target.transform.position);
                projectileJukebox1.alertInstance = alertInstance;
            }
        }

		// stateStopEvent fires on the throw that takes the count to 0.
		if (--_shootCount == 0)
		{
            stateStopEvent(this);

			// The target serves every throw of the count; it is cleared once the count is done and is
			// set again only by ResetShootCount.
			_target = null;
		}
	}
    #endregion
}
