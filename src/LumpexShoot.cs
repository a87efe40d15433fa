/*
 * An enemy shooter that stops its EnemyMove while preparing a shot and lets it move again when the
 * shot fires. It removes itself when any EnemyDeath in its children raises deathEvent. It picks
 * targets by raycasting along a row and skips any hit that carries a LumpexFreeze.
 */
using UnityEngine;

public class LumpexShoot : GenericShoot {
    EnemyMove em;

    protected override void Init()
    {
        prepareShootEvent += OnPrepareShoot;
        shootEvent += OnShoot;
        em = GetComponent<EnemyMove>();
        // Every EnemyDeath in the hierarchy is hooked; a death removes only this component, not
        // the enemy.
        EnemyDeath[] ed = GetComponentsInChildren<EnemyDeath>();
        foreach(EnemyDeath de in ed)
            de.deathEvent += OnDeath;
    }

    readonly int _attack_trg = Animator.StringToHash("Shoot");
    protected override int attack_trg
    {
        get { return _attack_trg; }
    }

    void OnPrepareShoot()
    {
        em.canMove = false;
    }

    void OnShoot()
    {
        em.canMove = true;
    }

    void OnDeath(object caller)
    {
        Destroy(this);
    }

    /// <summary>
    /// Casts from this enemy, or from the row border when startFromBorder is set, and shifts the
    /// ray by whole tiles; for example, indexOffset -1 with tile height 1.2 moves start.y down by
    /// 1.2.
    /// </summary>
    protected override Transform DetectTargetOnRow(int indexOffset, bool startFromBorder)
    {
        Vector2 start = transform.position;
        float distance = CalcRayDistance();

        if(startFromBorder)
        {
            Vector2 limits = tileManager.GetHorizontalLimits();
            // A negative x direction starts at the right limit limits.y, otherwise at limits.x;
            // the distance then covers the full row width.
            start.x = detectionDir.x < 0 ? limits.y : limits.x;
            distance = limits.y - limits.x;
        }
        start.y += indexOffset * tileManager.GetTileSize().y;

        RaycastHit2D[] hits = Physics2D.RaycastAll(start, detectionDir, distance, (int)layerMask);
        foreach(var hit in hits)
        {
            // Objects already frozen by a LumpexFreeze are passed over, so the first unfrozen hit
            // in the array is the target.
            if (hit.collider != null && hit.transform.GetComponentInChildren<LumpexFreeze>() == null)
                return hit.transform;
        }
        return null;
    }
}
