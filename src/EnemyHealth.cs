using UnityEngine;

/// <summary>
/// Enemy hit points. A hit plays the Hit trigger and may drop cash (Money.hitCashChance, in
/// percent); reaching 0 kills the enemy through its EnemyDeath.
/// </summary>
public class EnemyHealth : Health
{
    public int initialHealth;

    /// <summary>
    /// Current hit points, reset to initialHealth on Awake. Waves read the current health of
    /// prefabs too, so a prefab should hold the same value as initialHealth.
    /// </summary>
    public float health;

    readonly int hit_trg = Animator.StringToHash("Hit");

    public override event HitHandler hitEvent;

    public override int InitialHealth
    {
        get { return initialHealth; }
    }

    public override int CurrentHealth
    {
        get { return (int)health; }
    }

    public override float NormalizedHealth
    {
        get { return health / initialHealth; }
    }

    void Awake()
    {
        health = initialHealth;
    }

    public override void ConsumeHealth(int damage)
    {
        // An enemy already at 0 takes no more damage, so it dies only once.
        if (health <= 0)
            return;

        health -= damage;
        if (health <= 0)
        {
            // An enemy without EnemyDeath (the What, the bosses) is ended by its own logic.
            EnemyDeath death = GetComponent<EnemyDeath>();
            if (death != null)
                death.Kill(true, null);
        }
    }

    public override void OnHit()
    {
        if (health <= 0)
            return;

        if (hitEvent != null)
            hitEvent(this);

        StateMachine sm = GetComponent<StateMachine>();
        if (sm != null)
            sm.SetTrigger(hit_trg);

        Money money = Singleton<GameLogic>.Instance.moneyManager;
        if (Random.Range(0f, 100f) < money.hitCashChance)
            money.SpawnRandomCash(this);
    }
}
