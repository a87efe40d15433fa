using UnityEngine;

/// <summary>
/// How an enemy goes: Kill takes it out of play at once, raises deathEvent, then puts a replacement
/// in its place or plays its Death (Trap) and removes it after destroyDelay.
/// </summary>
public class EnemyDeath : GenericDeath
{
    public float destroyDelay;

    bool dead;
    bool trapped;
    float cd;

    readonly int death_trg = Animator.StringToHash("Death");
    readonly int trap_trg = Animator.StringToHash("Trap");

    /// <summary>
    /// Called by a mine just before its killing damage; the enemy then dies where it stands.
    /// </summary>
    public void Trap()
    {
        trapped = true;
    }

    /// <summary>
    /// Only the first call counts. Without playAnimation the enemy is removed at once.
    /// </summary>
    public void Kill(bool playAnimation, GameObject replacePrefab)
    {
        if (dead)
            return;
        dead = true;

        // Untagged, the enemy no longer counts as alive for the waves or as a target.
        tag = Tags.Untagged.ToString();
        foreach (Collider2D c in GetComponentsInChildren<Collider2D>())
            c.enabled = false;

        EnemyDamage damage = GetComponent<EnemyDamage>();
        if (damage != null)
            Destroy(damage);

        EnemyMove move = GetComponent<EnemyMove>();
        if (move != null)
        {
            move.canMove = false;
            if (trapped)
                Destroy(move);
            else
                move.Leave();
        }

        CallDeathEvent();

        if (replacePrefab != null)
        {
            Instantiate(replacePrefab, transform.position, transform.rotation);
            Destroy(gameObject);
            return;
        }

        if (!playAnimation)
        {
            Destroy(gameObject);
            return;
        }

        GetComponent<StateMachine>().SetTrigger(trapped ? trap_trg : death_trg);
        Flashing flashing = GetComponent<Flashing>();
        if (flashing != null)
            flashing.enabled = true;
        cd = destroyDelay;
    }

    void Update()
    {
        if (!dead)
            return;

        cd -= Time.deltaTime;
        if (cd <= 0)
            Destroy(gameObject);
    }
}
