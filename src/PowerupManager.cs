/*
 * Manages the level's power slots and the path from selecting a power to engaging it. OnInitLevel
 * gathers the unlocked powers and trims the slot buttons to GetMaxSlots. OnStartLevel then runs
 * InitializeButtons once, which creates descriptor children and binds them to slots. Setting
 * Selected takes raycast priority, checks money and subscribes to pointer-down and drop events. A
 * later click or drop pops the selection and passes the ISelectable's target to EngagePowerup. The
 * descriptor reports back through OnPowerupEngaged, which records the power, raises
 * powerupEngagedEvent and charges the price, but only on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class PowerupManager : MonoBehaviour, IPausable, ILevelManager {

    private PowerupDescriptor selected;

    public PowerupDescriptor Selected {
        get {
            return selected;
        }
        set {
            // While locked, every assignment is ignored, including null. DeselectPowerups writes
            // the field directly and so can still clear it.
            if (selectionLocked) {
                return;
            }

            // Clearing hides the selected slot's target info and unsubscribes both input handlers.
            // Removing a handler that was never added is harmless for C# events.
            if (value == null) {
                if(selected != null) {
                    selected.button.DisplayTargetInfo(false);
                }
                selected = null;

                Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;
                raycaster.ReturnPriority(this);

                Singleton<UIEventManager>.Instance.dropEvent -= OnDrop;

                return;
            }

            // Priority is taken before the money check. When money is short, the recursive
            // Selected = null below hands it back.
            var tok = raycaster.TakePriority(this);
            if (tok != null) {
                tok.mask = value.targetLayer;
            }

            if (moneyManager.money < value.price) {
                Selected = null;
                return;
            }

            if (selected == null) {
                // A power with no target layer engages right away on selection, without
                // subscribing to input and without becoming Selected, and hands priority back.
                if (value.targetLayer == 0) {//None
                    raycaster.ReturnPriority(this);
                    EngagePowerup(null, value);
                    return;
                }
                // Input is subscribed only on the first selection. Switching powers keeps those
                // subscriptions.
                Singleton<UIEventManager>.Instance.pointerDownEvent += OnPointerDown;
                Singleton<UIEventManager>.Instance.dropEvent += OnDrop;
            }

            selected = value;

            // Raised on every successful selection, including a switch from one power to another.
            if (this.powerupsSelectedEvent != null) {
                powerupsSelectedEvent();
            }
        }
    }


    public delegate void PowerupSelectionHandler();
    public event PowerupSelectionHandler powerupsSelectedEvent;
    public event PowerupSelectionHandler powerupsDeselectedEvent;

    public delegate void PowerupEngagedHandler(PowerupDescriptor descriptor);
    public event PowerupEngagedHandler powerupEngagedEvent;

    public List<PowerupDescriptor> selectedPowerups = new List<PowerupDescriptor>();
    public List<PowerupDescriptor> powerupDescriptorPrefabs = new List<PowerupDescriptor>();
    public List<PowerSelector> powerupSelectors = new List<PowerSelector>();
    public List<PowerupTypes> unlockedPowers = new List<PowerupTypes>();
    public SortedList<int, PowerSlot> powerButtons = new SortedList<int, PowerSlot>();
    private Money moneyManager;

    private Custom2DRaycaster raycaster;
    private PriorityToken priorityToken;

    private bool buttonsInitialized = false;
    
    public bool selectionLocked = false;
    
    /// <summary>
    /// Gets the object of every descriptor whose engage succeeded. Reusing one power adds it again
    /// each time.
    /// </summary>
    private List<GameObject> engagedPowerups = new List<GameObject>();
    public List<GameObject> EngagedPowerups {
        get {
            return engagedPowerups;
        }
    }

    public void LockSelected(bool setLock) {
        this.selectionLocked = setLock;
    }

    public int GetMaxSlots() {
        ProfileManager pm = Singleton<GameLogic>.Instance.profileManager;
        // Starts at 2, adds one for each owned slot upgrade, is capped by the number of unlocked
        // powers, and is replaced outright by a level override. For example, both upgrades give 4;
        // with 3 unlocked powers that drops to 3; an override of 1 returns 1 regardless.
        int slots = 2;
        slots = pm.GetBool(TokenTypes.Upgrade_Power_Slot_1) ? slots + 1 : slots;
        slots = pm.GetBool(TokenTypes.Upgrade_Power_Slot_2) ? slots + 1 : slots;
        LevelEntry d = Singleton<GameLogic>.Instance.CurrentLevelDescriptor;
        slots = (unlockedPowers.Count < slots) ? unlockedPowers.Count : slots;
        if(d.overrideMaxPowerSlots) {
            slots = d.maxPowerupSlots;
        } 
        return slots;
    }

    public void OnInitLevel(int levelIndex) {
        buttonsInitialized = false;

        moneyManager = Singleton<GameLogic>.Instance.moneyManager;

        raycaster = Camera.main.GetComponent<Custom2DRaycaster>();

        powerButtons.Clear();
        selectedPowerups.Clear();
        powerupSelectors.Clear();

        //cleanups before new initialization
        powerupDescriptorPrefabs.Clear();

        ProfileManager pm = Singleton<GameLogic>.Instance.profileManager;
        unlockedPowers.Clear();
        var powerTypes = Enum.GetValues(typeof(PowerupTypes));
        // None is skipped, so it never counts as an unlocked power.
        foreach(PowerupTypes pt in powerTypes) {
            if(pt == PowerupTypes.None) {
                continue;
            }
            if(pm.GetBool(TokenHandler.GetToken(pt))) {
                unlockedPowers.Add(pt);
            }
        }

        //we cleanup powerbuttons unfit for the user
        int maxSlots = GetMaxSlots();
        foreach(var buttonObject in GameObject.FindGameObjectsWithTag("PowerupButton")) {
            PowerSlot slot = buttonObject.GetComponent<PowerSlot>();
            // Slots whose one-based position exceeds maxSlots are destroyed, except Button_Delete
            // and Button_SA, which are kept. For example, with maxSlots 3 the slot with index 3 is
            // removed. A duplicate index among the kept slots makes SortedList.Add throw.
            if(slot.index + 1 > maxSlots && slot.name != "Button_Delete" && slot.name != "Button_SA") {
                Destroy(slot.gameObject);
            } else {
                powerButtons.Add(slot.index, slot);
            }
        }

        // Slot art and prices are filled in here only when the unlocked powers exactly fill the
        // slots. The n-th unlocked power is paired with the button whose key is n, since the
        // SortedList indexer looks up by key.
        if(unlockedPowers.Count == maxSlots) {
            for (int index = 0;
                index < unlockedPowers.Count && index < powerButtons.Count;
                index++) {

                PowerSlot b = powerButtons[index];
                PowerupTypes pt = unlockedPowers[index];
                PowerupDescriptor pdesc = Singleton<GameLogic>.Instance.CurrentPowerupDescriptorDatabase[(int)pt].GetComponent<PowerupDescriptor>();

                b.GetComponent<Image>().sprite = pdesc.UIImage;
                b.GetComponentInChildren<Text>().text = pdesc.price.ToString();
            }
        }
    }

    public void OnStartLevel() {
        if(!buttonsInitialized) {
            InitializeButtons();
        }        
    }

    public void InitializeButtons() {
        // Each child is detached before Destroy so that childCount drops at once. Destroy alone is
        // deferred to the end of the frame, and the loop would never finish.
        while (transform.childCount > 0) {
            Transform child = transform.GetChild(0);
            child.parent = null;
            Destroy(child.gameObject);
        }

        LevelEntry le = Singleton<GameLogic>.Instance.CurrentLevelDescriptor;
        // A level override instantiates its own powerups, and selectedPowerups then holds those
        // instances. The other branch keeps prefabs in selectedPowerups and stores the instances
        // in powerupDescriptorPrefabs.
        if (le.overridePowerups) {
            foreach (var selPowerup in le.selectedPowerups) {
                var powerup = Instantiate(selPowerup);
                powerup.transform.parent = this.transform;
            }

            for (int i = 0; i < transform.childCount; i++) {
                var pd = transform.GetChild(i).GetComponent<PowerupDescriptor>();
                selectedPowerups.Add(pd);
            }

            // Descriptors bind to buttons by position. Setting button updates the slot's sprite,
            // price text and powerup. The loop stops at whichever list is shorter.
            for (int i = 0; i < this.powerButtons.Count; i++) {
                if (i == this.selectedPowerups.Count) {
                    break;
                }

                this.selectedPowerups[i].button = this.powerButtons[i].GetComponent<PowerSlot>();
                this.powerButtons[i].GetComponent<PowerSlot>().LockPanel.gameObject.SetActive(true);
            }
        } else {
            // When every unlocked power fits, all of them come straight from the descriptor
            // database. Otherwise the player's PowerSelector picks decide, in the order they were
            // added.
            if (unlockedPowers.Count <= GetMaxSlots()) {
                foreach (var pt in unlockedPowers) {
                    selectedPowerups.Add(Singleton<GameLogic>.Instance.CurrentPowerupDescriptorDatabase[(int)pt].GetComponent<PowerupDescriptor>());
                }
            } else {
                foreach (var pt in powerupSelectors) {
                    selectedPowerups.Add(pt.descriptorPrefab);
                }
            }

            foreach (var p in selectedPowerups) {
                var child = Instantiate(p.gameObject);
                child.transform.parent = transform;
                this.powerupDescriptorPrefabs.Add(child.GetComponent<PowerupDescriptor>());
            }

            // The instantiated copies are bound, not the prefabs, so each slot's descriptor keeps
            // its own availability and cooldown.
            for (int i = 0; i < this.powerButtons.Count; i++) {
                if (i == this.powerupDescriptorPrefabs.Count) {
                    break;
                }

                this.powerupDescriptorPrefabs[i].button = this.powerButtons[i].GetComponent<PowerSlot>();
                this.powerButtons[i].GetComponent<PowerSlot>().LockPanel.gameObject.SetActive(true);
            }
        }

        buttonsInitialized = true;
    }

    public void SelectPowerup(PowerSelector powerupSelector) {
        powerupSelectors.Add(powerupSelector);
    }

    public void RaisePowerupSelectedEvent() {
        // Raised only once the selectors cover every slot button.
        if(powerupSelectors.Count >= powerButtons.Count) {
            if(powerupsSelectedEvent != null) {
                powerupsSelectedEvent();
            }
        }        
    }

    private void RemapSelectors() {
        // Repacks the remaining selectors into consecutive slots. The list is emptied first, so
        // GetFirstFreeSlot hands out keys 0, 1, 2 in turn as each selector is re-added. For
        // example, after the selector in slot 1 of three is removed, the one in slot 2 moves to
        // slot 1.
        var clone = new List<PowerSelector>(powerupSelectors);
        powerupSelectors.Clear();
        foreach(PowerSlot b in powerButtons.Values) {
            b.RestoreEmptySprite();
        }
        foreach(PowerSelector ps in clone) {
            var slot = GetFirstFreeSlot();
            ps.selected = slot;
            ps.MoveTo(slot.transform.position, () => { }, ps.OnMoveComplete);
            powerupSelectors.Add(ps);
        }
    }

    public void DeselectPowerup(PowerSelector powerSelector) {
        powerupSelectors.Remove(powerSelector);
        this.RemapSelectors();

        if (powerupsDeselectedEvent != null) {
            powerupsDeselectedEvent();
        }
    }

    public void EngagePowerup(GameObject target, PowerupDescriptor pd) {
        if (pd == null) {
            return;
        }
        // The result is not used here. Success is handled in OnPowerupEngaged, which the
        // descriptor calls.
        bool succeeded = pd.Engage(target);
    }

    public void OnPowerupEngaged(PowerupDescriptor pd, bool succeeded) {
        if (succeeded) {
            this.engagedPowerups.Add(pd.gameObject);
            if (this.powerupEngagedEvent != null) {
                this.powerupEngagedEvent(pd);
            }
            // Money is taken only after a successful engage, on top of the price check the
            // descriptor makes before spawning.
            Singleton<GameLogic>.Instance.moneyManager.TakeMoney(pd.price);
        }
    }

    private PowerupDescriptor PopSelectedPowerup() {
        var result = Selected;
        Selected = null;
        return result;
    }

    /// <summary>
    /// The selection is cleared even when the caller is not an ISelectable, so clicking or dropping
    /// elsewhere cancels the power without engaging it. While selection is locked, the clear is
    /// ignored.
    /// </summary>
    private void UIHandler(object caller, PointerEventData eventData) {
        var selectable = caller as ISelectable;
        var pd = PopSelectedPowerup();
        if (selectable != null) {
            EngagePowerup(selectable.SelectionTarget, pd);
        }
    }

    private void OnPointerDown(object caller, PointerEventData eventData) {
        UIHandler(caller, eventData);
    }

    public void Pause() { }

    public void Resume() { }

    public void DestroyPowerup(Powerup p) {
        if (p == null) {
            return;
        }

        if (p.gameObject != null) {
            Destroy(p.gameObject);
        }
    }

    public PowerSlot GetFirstFreeSlot() {
        // The next free slot is the button whose key equals the selector count, so slots fill in
        // key order. Null is returned once every button is taken.
        if (powerupSelectors.Count >= powerButtons.Count) {
            return null;
        }
        if(powerButtons.Count > 0) {
            return powerButtons[powerupSelectors.Count];
        }
        return null;
    }

    private void OnDrop(object caller, PointerEventData eventData) {
        UIHandler(caller, eventData);
    }

    public void DeselectPowerups() {
        if (Selected != null) {
            // Releases input and raycast priority and clears selected, so the next selection
            // subscribes again.
            raycaster.ReturnPriority(this);
            Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;
            Singleton<UIEventManager>.Instance.dropEvent -= OnDrop;
            // Unlike clearing through the Selected setter, this path ignores selectionLocked and
            // calls the slot's OnDeselect instead of hiding its target info.
            selected.button.OnDeselect();
            selected = null;
        }
    }
}
