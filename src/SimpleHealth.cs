/*
 * Health variant that only tracks a number. It starts at initialHealth, ConsumeHealth subtracts
 * damage with no floor, and OnHit does nothing.
 */
using UnityEngine;

public class SimpleHealth : Health
{
    public int initialHealth;

    private int currentHealth;

    public override event HitHandler hitEvent;

    private void Start()
    {
        currentHealth = initialHealth;
    }

    public override void ConsumeHealth(int damage)
    {
        currentHealth -= damage;
    }

    public override void OnHit()
    {
    }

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
            return currentHealth;
        }
    }

    public override float NormalizedHealth
    {
        get
        {
            // Multiplying by 1.0f forces float division, so 3 of 4 gives 0.75 rather than 0.
            return (1.0f * currentHealth) / initialHealth;
        }
    }
}
