/*
 * Feeds GenericShoot the animator trigger hashes for "Attack", "AttackStart", "AttackStop" and
 * "AttackTwo" through overridden properties. The cleaning-lady variant swaps its attack trigger
 * according to the projectile index at each shot. The HR manager variant falls back to whatever
 * collider lies midway between the tower and the right limit of the field when normal detection
 * finds nothing.
 */
using UnityEngine;

public class TowerShoot : GenericShoot {

    /// <summary>
    /// Each hash is computed once per instance, in the field initializers.
    /// </summary>
    int _attack_trg = Animator.StringToHash("Attack");
    int _attack_start_trg = Animator.StringToHash("AttackStart");
    int _attack_stop_trg = Animator.StringToHash("AttackStop");


    /// <summary>
    /// Holds the same hash as _attack_trg but is never swapped, so it keeps the unmodified "Attack"
    /// value for subclasses that switch the live trigger.
    /// </summary>
    int _attack_trg_org = Animator.StringToHash("Attack");
    int _attack_trg2_org = Animator.StringToHash("AttackTwo");


    protected override int attack_trg
    {
        get
        {
            return _attack_trg;
        }
    }
    protected override int attack_start_trg
    {
        get
        {
            return _attack_start_trg;
        }
    }
    protected override int attack_stop_trg
    {
        get
        {
            return _attack_stop_trg;
        }
    }
    
    protected override int attack_trg_org
    {
        get
        {
            return _attack_trg_org;
        }
    }
    protected override int attack_trg2_org
    {
        get
        {
            return _attack_trg2_org;
        }
    }
}

public class TowerShootCleaningLady : TowerShoot
{
    int originalTrigger;
    /// <summary>
    /// A separate field from TowerShoot's private _attack_trg. It reads zero until Init copies the
    /// base hash into it.
    /// </summary>
    int _attack_trg;
    int attack_trg2 = Animator.StringToHash("AttackTwo");

    /// <summary>
    /// Returns the trigger switched in CountShots.
    /// </summary>
    protected override int attack_trg
    {
        get
        {
            return _attack_trg;
        }
    }

    protected override void Init()
    {
        base.Init();

        // CountShots then runs on every shot event.
        shootEvent += CountShots;

        // base.attack_trg returns TowerShoot's "Attack" hash. originalTrigger then copies it
        // through the override, which by now returns the same value.
        _attack_trg = base.attack_trg;
        originalTrigger = attack_trg;
    }

    void CountShots()
    {
        // With three projectiles, the trigger becomes "AttackTwo" whenever the index reads 2 at
        // the shot event and goes back to "Attack" when it reads 0. At index 1 it stays as it was.
        if (currentProjectileIndex == projectiles.Length - 1)
        {
            _attack_trg = attack_trg2;
        }
        else if (currentProjectileIndex == 0)
        {
            _attack_trg = originalTrigger;
        }
    }
}

public class TowerShootHRManagerSpecial : TowerShoot {

    protected override Transform DetectTarget()
    {
        Transform nearest = base.DetectTarget();
        // The fallback runs only when normal detection returns nothing.
        if (nearest == null)
        {
            float xMax = Singleton<GameLogic>.Instance.tileManager.GetHorizontalLimits().y;
            // The y component of the horizontal limits is used as the right edge. With the tower
            // at x 2 and that edge at 10, the probe point is (6, tower y).
            Vector2 offsetOrigin = new Vector2((transform.position.x + xMax)/2, transform.position.y);
            // A cast with zero direction and distance only reports a collider at that point,
            // filtered by the given layer mask.
            RaycastHit2D hit = Physics2D.Raycast(offsetOrigin, Vector2.zero, 0, 2048);
            if (hit.collider != null)
            {

                return hit.transform;
            }
        }

        return nearest;
    }
}

public class TowerShootMobilePR_S : TowerShoot {
	
}
