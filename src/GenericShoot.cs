using UnityEngine;

/// <summary>
/// Gun loop of tower and enemy weapons: finds a target by targetDetectionMode and sets the attack
/// trigger; the animation's events call CreateProjectiles and OnLoopStepEnded.
/// </summary>
public abstract class GenericShoot : Pausable
{
    public delegate void ShootEventHandler();
    public delegate void ProjectileCreatedHandler(GameObject projectile);

    public event ShootEventHandler prepareShootEvent;
    public event ShootEventHandler shootEvent;
    public event ShootEventHandler targetDetectEvent;
    public event ProjectileCreatedHandler projectileCreatedEvent;

    public GameObject[] projectiles;
    /// <summary>
    /// Seconds between two shots.
    /// </summary>
    public float cooldown;
    /// <summary>
    /// Shots allowed after Start or after a new target pick; a negative value means no limit.
    /// </summary>
    public int shootCount = -1;
    public TargetDetectionMode targetDetectionMode;
    public Vector2 detectionDir = Vector2.right;
    public LayerMask layerMask;
    public Transform fixedTarget;

    protected float cd;
    protected int _shootCount;
    /// <summary>
    /// Set when the attack trigger is sent and cleared when the shot is fired.
    /// </summary>
    protected bool _lockGun;
    protected int currentProjectileIndex;
    protected TileManager tileManager;

    StateMachine sm;
    bool attacking;

    public Transform CurrentTarget { get; set; }

    public virtual bool lockGun
    {
        get { return _lockGun; }
    }

    protected abstract int attack_trg { get; }
    protected virtual int attack_start_trg { get { return 0; } }
    protected virtual int attack_stop_trg { get { return 0; } }
    protected virtual int attack_trg_org { get { return 0; } }
    protected virtual int attack_trg2_org { get { return 0; } }

    void Start()
    {
        sm = GetComponentInParent<StateMachine>();
        tileManager = Singleton<GameLogic>.Instance.tileManager;
        _shootCount = shootCount;
        Init();
    }

    /// <summary>
    /// Subclasses subscribe their listeners here; the base setup is already done in Start.
    /// </summary>
    protected virtual void Init()
    {
    }

    /// <summary>
    /// A gun switched off in the middle of an attack would otherwise stay locked.
    /// </summary>
    protected virtual void OnEnable()
    {
        _lockGun = false;
    }

    void Update()
    {
        if (paused)
            return;

        if (cd > 0)
            cd -= Time.deltaTime;

        if (targetDetectEvent != null)
            targetDetectEvent();
        CurrentTarget = DetectTarget();

        if (lockGun || cd > 0 || CurrentTarget == null || _shootCount == 0)
            return;

        if (!attacking)
        {
            attacking = true;
            sm.SetTrigger(attack_start_trg);
        }
        _lockGun = true;
        if (prepareShootEvent != null)
            prepareShootEvent();
        sm.SetTrigger(attack_trg);
    }

    /// <summary>
    /// FIXED gives fixedTarget; the other modes cast along detectionDir, nearest rows first.
    /// </summary>
    protected virtual Transform DetectTarget()
    {
        switch (targetDetectionMode)
        {
            case TargetDetectionMode.FIXED:
                return fixedTarget;
            case TargetDetectionMode.ONE_ROW:
                return DetectTargetOnRow(0, false);
            case TargetDetectionMode.THREE_ROWS:
                return DetectTargetOnRows(1, false);
            default:
                // Nine rows at most (TowerManager.CalcZOffset), so 8 rows up and down cover the board.
                return DetectTargetOnRows(8, true);
        }
    }

    Transform DetectTargetOnRows(int range, bool startFromBorder)
    {
        for (int i = 0; i <= range; i++)
        {
            Transform found = DetectTargetOnRow(i, startFromBorder);
            if (found == null && i > 0)
                found = DetectTargetOnRow(-i, startFromBorder);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Casts along the row indexOffset tiles above this gun, up to the field edge; with
    /// startFromBorder across the whole field width.
    /// </summary>
    protected virtual Transform DetectTargetOnRow(int indexOffset, bool startFromBorder)
    {
        Vector2 start = transform.position;
        float distance = CalcRayDistance();

        if (startFromBorder)
        {
            Vector2 limits = tileManager.GetHorizontalLimits();
            start.x = detectionDir.x < 0 ? limits.y : limits.x;
            distance = limits.y - limits.x;
        }
        start.y += indexOffset * tileManager.GetTileSize().y;

        RaycastHit2D hit = Physics2D.Raycast(start, detectionDir, distance, (int)layerMask);
        if (hit.collider != null)
            return hit.transform;
        return null;
    }

    /// <summary>
    /// Distance from the gun to the field edge it faces (0 when already past it).
    /// </summary>
    protected float CalcRayDistance()
    {
        Vector2 limits = tileManager.GetHorizontalLimits();
        float distance = detectionDir.x < 0 ? transform.position.x - limits.x : limits.y - transform.position.x;
        return Mathf.Max(distance, 0f);
    }

    /// <summary>
    /// Called by the attack animation (TowerEvents.TowerShoot): fires the next projectile of the
    /// cycle at the current target.
    /// </summary>
    public virtual void CreateProjectiles()
    {
        if (_shootCount == 0)
            return;

        GameObject go = Instantiate(projectiles[currentProjectileIndex++], transform.position, Quaternion.identity);
        currentProjectileIndex %= projectiles.Length;

        RaiseProjectileCreatedEvent(go);
        EngageProjectile(go);
        RaiseShootEvent();
    }

    /// <summary>
    /// A projectile without an Engageable (for example a coffee pickup) is only placed.
    /// </summary>
    protected virtual void EngageProjectile(GameObject go)
    {
        Engageable engageable = go.GetComponent<Engageable>();
        if (engageable == null)
            return;

        if (CurrentTarget != null)
            engageable.Engage(CurrentTarget.gameObject, CurrentTarget.position);
        else
            engageable.Engage(null, go.transform.position);
    }

    /// <summary>
    /// Called by the attack animation's end (TowerEvents.AttackLoopEnd): with no target left the
    /// attack stops.
    /// </summary>
    public void OnLoopStepEnded()
    {
        if (attacking && CurrentTarget == null)
        {
            attacking = false;
            sm.SetTrigger(attack_stop_trg);
        }
    }

    /// <summary>
    /// Counts the shot, frees the gun and starts the cooldown before the listeners run.
    /// </summary>
    protected void RaiseShootEvent()
    {
        if (_shootCount > 0)
            _shootCount--;
        _lockGun = false;
        cd = cooldown;

        if (shootEvent != null)
            shootEvent();
    }

    protected void RaiseProjectileCreatedEvent(GameObject projectile)
    {
        if (projectileCreatedEvent != null)
            projectileCreatedEvent(projectile);
    }
}
