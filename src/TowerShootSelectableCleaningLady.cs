/*
 * Adds a hand-aimed sponge weapon beside the tower's regularGun. A tap on the tower proceeds only
 * if a shot is available, no powerup is selected and the special is not active. It then hands the
 * tower's WeaponNormal slot to this gun, either at once or after regularGun's next shot if that
 * gun is locked, and starts target picking. Firing, or a click that hits no valid target, returns
 * the slot to regularGun. The first tap after a powerup engages is swallowed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TowerShootSelectableCleaningLady : TowerShootSelectableTarget {
    public TowerShoot regularGun;
    public CleaningLadyDescriptor _descriptor;
    public bool powerupEngaged = false;

    public CleaningLadyDescriptor descriptor
    {
        get
        {
            return _descriptor;
        }

        set
        {
            _descriptor = value;
        }
    }

    /// <summary>
    /// This gun always animates with the "AttackTwo" hash.
    /// </summary>
    protected override int attack_trg
    {
        get
        {
            return attack_trg2_org;
        }
    }

    /// <summary>
    /// Raised after each sponge shot, once the regular gun is back in place.
    /// </summary>
    public event ShootEventHandler spongeShootEvent;

    protected override void Init()
    {
        base.Init();
        // Removed again in OnDestroy.
        Singleton<GameLogic>.Instance.powerupManager.powerupEngagedEvent += OnPowerupEngaged;
    }

    public override void OnTowerClicked(object caller, PointerEventData eventData)
    {
        // Order counts: a click that is taken by the powerup only clears the flag, and then does
        // nothing else, even while the shot is not available.
        if (powerupEngaged) {
            powerupEngaged = false;
            return;
        }

        if (!descriptor.ShootAvailable) return;

        if (Singleton<GameLogic>.Instance.powerupManager.Selected != null) return;

        if (GetComponentInParent<TowerSpecial>().SpecialActivated) return;

        // A locked regular gun keeps shooting. The swap waits for its next shot, and that handler
        // unsubscribes itself.
        if (regularGun.lockGun) regularGun.shootEvent += OnRegularGunShoot;
        else {
            regularGun.enabled = false;
            GetComponentInParent<TowerTile>().WeaponNormal = this.gameObject;
        }
        
        // Starts target picking. Because the tower-click subscription binds the virtual method,
        // taps reach this override first.
        base.OnTowerClicked(caller, eventData);
    }

    public override void OnTargetClicked(object caller, PointerEventData eventData)
    {
        GameObject originalTarget = null;

        if (eventData.used) return;

        //default
        if (caller != null)
        {
            ISelectable target = (caller as ISelectable);
            // Checked before the base call. A non-null originalTarget means the click hit a valid
            // target, so the sponge keeps the weapon slot.
            if (target is ISelectable && target.SelectionTarget != null && target.SelectionTarget.tag == selectableTargetTag.ToString())
            {
                //if targeted object has an already selected tower, store it
                originalTarget = target.SelectionTarget;
            }
        }

        base.OnTargetClicked(caller, eventData);

        if (originalTarget == null)
        {
            // No valid target was hit, so the regular gun gets its slot back and any pending swap
            // is dropped. Removing a handler that was never added does nothing in C#.
            regularGun.enabled = true;
            GetComponentInParent<TowerTile>().WeaponNormal = regularGun.gameObject;
            regularGun.shootEvent -= OnRegularGunShoot;
        }
    }

    public override void CreateProjectiles()
    {
        base.CreateProjectiles();

        regularGun.enabled = true;
        GetComponentInParent<TowerTile>().WeaponNormal = regularGun.gameObject;
        regularGun.shootEvent -= OnRegularGunShoot;
        
        // The regular gun is restored before listeners hear of the sponge shot.
        if (spongeShootEvent != null) spongeShootEvent();

        // Clearing the fixed target means the next sponge shot needs a fresh pick.
        fixedTarget = null;
    }

    void OnRegularGunShoot() {
        regularGun.enabled = false;
        GetComponentInParent<TowerTile>().WeaponNormal = this.gameObject;
        regularGun.shootEvent -= OnRegularGunShoot;
    }

    void OnPowerupEngaged(PowerupDescriptor pd)
    {
        powerupEngaged = true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The singleton may already be gone during teardown.
        if (Singleton<GameLogic>.Instance != null)
            Singleton<GameLogic>.Instance.powerupManager.powerupEngagedEvent -= OnPowerupEngaged;
    }
}
