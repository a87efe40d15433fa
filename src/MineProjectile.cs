/*
 * A mine that stays inert for armTime seconds with its collider disabled, then arms by enabling
 * it. A hit that would kill traps the enemy through its EnemyDeath before the normal hit handling.
 * Destroying the mine frees the tile held in target's TileTaken.
 */
using UnityEngine;

public class MineProjectile : Projectile {
    public float armTime;
    float cdArm;
    bool armed = false;
    Collider2D _collider2D;
    
    protected override void Init()
    {
        cdArm = armTime;
        _collider2D = GetComponent<Collider2D>();
        _collider2D.enabled = false;
    }

    protected override void ProtectedUpdate()
    {
        // Once armed, no more per-frame work is done.
        if (armed) return;

        if (cdArm > 0)
        {
            cdArm -= Time.deltaTime;
        }
        else
        {
            armed = true;
            _collider2D.enabled = true;
        }
    }

    protected override void HandleEnemyHit(GameObject enemy)
    {
        Health enemyHealth = enemy.GetComponent<Health>();
        if (enemyHealth == null) return;

        // With CurrentHealth 10 and Damage 10 the enemy is trapped; with 11 it takes an ordinary
        // hit. Trap runs before the base damage is applied.
        if (enemyHealth.CurrentHealth <= Damage)
        {
            EnemyDeath ed = enemy.GetComponent<EnemyDeath>();
            ed.Trap();
        }
        base.HandleEnemyHit(enemy);
    }

    public override void DestroyProjectile()
    {
        if (target != null)
        {
            TileTaken tt = target.GetComponent<TileTaken>();
            if (tt != null)
            {
                tt.tower = null;
                // Marks the tile free again by clearing its tower and isTaken.
                tt.isTaken = false;
            }
        }
        base.DestroyProjectile();
    }
}
