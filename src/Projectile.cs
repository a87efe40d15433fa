using UnityEngine;

/// <summary>
/// Flies along initialDirection at movementSpeed, or to the target when aimAtTarget is set; an
/// object tagged targetTag that it touches takes its damage and the projectile is destroyed.
/// </summary>
public class Projectile : Engageable
{
    public Vector3 initialDirection = Vector3.right;
    public Vector3 initialPositionOffset;
    public float movementSpeed;
    public bool aimAtTarget;
    public Tags targetTag = Tags.Enemy;
    public int damage;
    public GameObject[] hitProjectiles = new GameObject[0];

    protected GameObject target;
    protected Vector3 targetPosition;
    protected Vector3 direction;

    bool initialized;
    bool aiming;
    float distanceLeft;
    bool destroyed;

    public int Damage
    {
        get { return damage; }
    }

    void Start()
    {
        // A projectile that is only instantiated and never engaged starts here.
        if (!initialized)
            Setup();
    }

    void Setup()
    {
        initialized = true;
        InitializeDirection();
        Init();
    }

    public override bool Engage(GameObject goTarget, Vector3 targetPosition)
    {
        target = goTarget;
        this.targetPosition = targetPosition;
        transform.position += initialPositionOffset;

        if (!initialized)
            Setup();
        else
            InitializeDirection();
        return true;
    }

    /// <summary>
    /// Takes initialDirection again (the truck's animation states change it), or aims at the
    /// target position.
    /// </summary>
    public void InitializeDirection()
    {
        direction = initialDirection;
        aiming = aimAtTarget && target != null;
        if (aiming)
        {
            Vector3 d = targetPosition - transform.position;
            d.z = 0;
            distanceLeft = d.magnitude;
            if (distanceLeft > 0)
                direction = d / distanceLeft;
        }
    }

    protected virtual void Init()
    {
    }

    void Update()
    {
        if (paused || destroyed)
            return;

        ProtectedUpdate();
        CalcPosition();
    }

    protected virtual void ProtectedUpdate()
    {
    }

    protected virtual void CalcPosition()
    {
        float step = movementSpeed * Time.deltaTime;
        if (aiming && step >= distanceLeft)
        {
            transform.position = new Vector3(targetPosition.x, targetPosition.y, transform.position.z);
            Arrive();
            return;
        }
        distanceLeft -= step;
        transform.position += direction * step;
    }

    /// <summary>
    /// End of a flight to a point without a hit on the way: the follow-ups start there.
    /// </summary>
    protected void Arrive()
    {
        InstantiateNextProjectiles(hitProjectiles);
        DestroyProjectile();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (paused || destroyed)
            return;
        HandleCollision(col);
    }

    protected virtual void HandleCollision(Collider2D col)
    {
        if (col.tag == targetTag.ToString())
        {
            HandleEnemyHit(col.gameObject);
            OnHitDestroy(col);
        }
    }

    protected virtual void HandleEnemyHit(GameObject enemy)
    {
        Health health = enemy.GetComponent<Health>();
        if (health != null)
        {
            health.OnHit();
            health.ConsumeHealth(Damage);
        }
    }

    public virtual void OnHitDestroy(Collider2D col)
    {
        DestroyProjectile();
    }

    /// <summary>
    /// Also meant for animation events of projectiles that end by themselves.
    /// </summary>
    public virtual void DestroyProjectile()
    {
        destroyed = true;
        Destroy(gameObject);
    }

    /// <summary>
    /// Each follow-up (a projectile or a power-up, such as the anvil's stun) starts here and is
    /// engaged at this projectile's target.
    /// </summary>
    public void InstantiateNextProjectiles(GameObject[] next)
    {
        foreach (GameObject prefab in next)
        {
            GameObject go = Instantiate(prefab, transform.position, Quaternion.identity);
            Engageable projectile = go.GetComponent<Engageable>();
            if (projectile != null)
                projectile.Engage(target, targetPosition);
        }
    }

    /// <summary>
    /// Each follow-up starts here and is engaged at the object that was hit.
    /// </summary>
    public void InstantiateNextProjectiles(GameObject[] next, Collider2D col)
    {
        foreach (GameObject prefab in next)
        {
            GameObject go = Instantiate(prefab, transform.position, Quaternion.identity);
            Projectile projectile = go.GetComponent<Projectile>();
            if (projectile != null)
                projectile.Engage(col.gameObject, col.transform.position);
        }
    }
}
