using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Shop and slot entry for one powerup type: its price, cooldown, target layer and UI art. Engaging
/// it spawns the actual Powerup from the database.
/// </summary>
public class PowerupDescriptor : Pausable {
    public PowerupTypes powerupType;
    public bool availableOnStart;
    public int price;

    public float cooldown;
    private float cd;
    public LayerMask targetLayer;
    public Sprite UIImage;
    public String PowerName;
    public String PowerDescription;
    public GameObject selectPrefab;
    public GameObject PowerImage;
    public GameObject PowerAvatarEnc;
    public GameObject PowerupDragIcon;
    private PowerSlot _button;

    //Slot button the power is assigned to
    public PowerSlot button {
        // Lazily falls back to a PowerSlot among the parents when none has been assigned.
        get {
            if (_button == null) {
                _button = this.GetComponentInParent<PowerSlot>();
            }
            return _button;
        }
        // Assigning a slot also pushes this powerup's sprite and price text to it and links the
        // slot back here.
        set {
            _button = value;
            _button.GetComponent<Image>().sprite = UIImage;
            _button.transform.Find("PowerSlotPriceText").GetComponent<Text>().text = "" + price + " $";
            _button.powerup = this;
        }
    }

    private bool available;
    //Is power available, or on cooldown?
    public bool Available {
        get {
            return available;
        }
        set {
            // Availability is stored even with no slot, but only shown when one exists.
            if (button) {
                if (value) {
                    button.SetAvailable(true);
                }
                else {
                    button.SetAvailable(false);
                }
            }
            available = value;
        }
    }

    public Sprite photo1 = null;
    public Sprite photo2 = null;
    public Sprite photo3 = null;
    public String encDescShort = null;
    public String encDescLong = null;
    public Sprite encPhoto = null;
    
    private void Start() {
        if (availableOnStart) {
            Available = true;
        }
    }

	void Update () {
        if (paused) {
            return;
        }
		// Counts down while unavailable. When cd reaches zero or below it is set to 0 and the
		// power becomes available again.
		if (Available == false) {
            if (cd > 0) {
                cd -= Time.deltaTime;
            }
            else {
                cd = 0;
                Available = true;
            }
        }
	}

    //Remaining cooldown from 1 (full cooldown) to 0 (powerup available)
    public float GetNormalizedTimeToRestore() {
        float timeLeft = Mathf.Max(cd, 0); //cd can drop below 0 when cooldown expired, mark that as a 0
        // A cooldown of 0 divides 0 by 0 here and gives NaN.
        return timeLeft / cooldown;
    }

    public void PopPowerup() {
        // Starts the cooldown only if the power was available, so a second pop during cooldown
        // does not restart it.
        if (available) {
            cd = cooldown;
            Available = false;
        }
    }

    public virtual bool Engage(GameObject go) {
        // The Powerup is instantiated before the money check. When money is short, that instance
        // is destroyed again.
        GameObject g = GameObject.Instantiate(Singleton<GameLogic>.Instance.CurrentPowerupDatabase[(int) powerupType]);
        Powerup p = g.GetComponent<Powerup>();

        Money m = Singleton<GameLogic>.Instance.moneyManager;

        // Failing for lack of money still reports through OnPowerupEngaged, with succeeded false,
        // so nothing is charged.
        if (m.money < price) {
            GameObject.Destroy(g);
            OnPowerupEngaged(false);
            return false;
        }

        var pos = Vector3.zero;
        if (go != null) {
            pos = go.transform.position;
        }

        // Money and cooldown are handled in OnPowerupEngaged, which runs when the Powerup raises
        // its engaged event, not from this return value.
        p.engagedEvent += OnPowerupEngaged;
        bool succeeded = p.Engage(go, pos);

        return succeeded;
    }

    private void OnPowerupEngaged(bool succeeded) {
        Singleton<GameLogic>.Instance.powerupManager.OnPowerupEngaged(this, succeeded);
        if (succeeded) {
            PopPowerup();
        }
    }
}
