/*
 * Tracks how many cleaning lady towers exist and runs one shared shoot cooldown for all of them. A
 * sponge shot from any spawned tower marks shooting unavailable, which reloads the countdown.
 * ProtectedUpdate counts down and marks shooting available again, and each real change raises the
 * matching event. The cooldown gets one second shorter for each living tower. A cooldown object
 * parented to the tower button is linked to this descriptor.
 */
using UnityEngine;

public class CleaningLadyDescriptor : TowerDescriptor {

    private int instanceNumber;
    public float additionalShootCooldown;
    private float asCd;
    private bool shootAvailable;
    private float modifiedCooldown;

    public delegate void EventHandler();
    public event EventHandler shootAvailableEvent;
    public event EventHandler shootUnavailableEvent;

    public GameObject cooldownPrefab;
    private GameObject cooldownInstance;

    protected override void Init()
    {
        base.Init();
        instanceNumber = 0;
        Singleton<GameLogic>.Instance.towerManager.towerSpawnEvent += OnTowerSpawned;
        Singleton<GameLogic>.Instance.towerManager.towerDeathEvent += OnTowerDeath;
        asCd = 0.0f;
        shootAvailable = false;
    }


    public bool ShootAvailable
    {
        get
        {
            return shootAvailable;
        }
        set
        {
            // Events fire only on an actual transition, so setting the same value twice raises
            // nothing.
            if (shootAvailable == false && value == true && shootAvailableEvent != null)
            {
                shootAvailableEvent();
            }
            if (shootAvailable == true && value == false && shootUnavailableEvent != null)
            {
                shootUnavailableEvent();
            }
            
            shootAvailable = value;

            // Every assignment of false, even a repeated one, reloads the countdown from the
            // current modifiedCooldown.
            if (shootAvailable == false)
            {
                asCd = modifiedCooldown;
            }
        }
    }

    protected override void ProtectedUpdate()
    {
        // With no towers alive, the countdown freezes at its current value.
        if (instanceNumber <= 0)
        {
            return;
        }
        if (ShootAvailable == false)
        {
            if (asCd > 0.0f)
            {
                asCd -= Time.deltaTime;
            }
            else
            {
                ShootAvailable = true;
            }
        }
    }

    private void OnTowerSpawned(TowerStats ts)
    {
        if (ts.towerType == TowerTypes.Cleaning_Lady)
        {
            instanceNumber++;
            // With additionalShootCooldown 5, a second tower gives 5 - 2 = 3. The clamp holds the
            // value at 0 from the fifth tower on.
            modifiedCooldown = additionalShootCooldown - instanceNumber;
            modifiedCooldown = Mathf.Max(0.0f, modifiedCooldown);
            // Each spawned tower's shoot component reports its sponge shots here and receives this
            // descriptor.
            var tssc = ts.gameObject.GetComponentInChildren<TowerShootSelectableCleaningLady>();
            tssc.spongeShootEvent+= OnSpongeShoot;
            tssc.descriptor = this;
        }
    }

    private void OnSpongeShoot()
    {
        ShootAvailable = false;
    }

    private void OnTowerDeath(TowerTypes tt)
    {
        if (tt == TowerTypes.Cleaning_Lady)
        {
            instanceNumber--;
            // A tower death lengthens the cooldown again. The running countdown keeps its old
            // value until the next shot reloads it.
            modifiedCooldown = additionalShootCooldown - instanceNumber;
            modifiedCooldown = Mathf.Max(0.0f, modifiedCooldown);
        }
    }

    public float GetNormalizedTimeToRestoreShoot()
    {
        if (instanceNumber == 0)
        {
            return 1.0f;
        }
        float a = Mathf.Max(asCd, 0.0f);
        // Remaining fraction 0..1; with no cooldown left (modifiedCooldown 0) nothing remains.
        return modifiedCooldown > 0.0f ? a / modifiedCooldown : 0.0f;
    }

    public override TowerButton button
    {
        get
        {
            return base.button;
        }

        set
        {
            base.button = value;
            // The cooldown object is created once and reused. Each new button reparents it while
            // keeping its local layout.
            if (cooldownInstance == null)
            {
                cooldownInstance = GameObject.Instantiate(cooldownPrefab);
            }
            var gc = cooldownInstance.GetComponent<GlobalCooldown>();
            if (gc != null)
            {
                gc.cld = this;
            }
            cooldownInstance.transform.SetParent(button.transform, false);
        }
    }
}
