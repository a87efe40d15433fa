/*
 * Runs an in-game power button. Each unpaused frame it fills the restore-progress bar and shows or
 * hides the not-enough-money panel. A tap selects the power in PowerupManager when it is available
 * and affordable, and otherwise shows a help message and plays the disabled sound. A drag creates
 * the power's drag icon in UIEventManager, moves it with the pointer and destroys it at the end. A
 * button that starts out interactable is disabled until the level starts, and its handler is
 * removed when the slot is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PowerSlot : Pausable, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public PowerupDescriptor powerup;
    public int index;
    PowerupManager powerupManager;
    Transform lockPanel;
    AudioClip selectSound;
    AudioClip disabledSound;
    Button uiButton;
    Transform ProgressPanel;
    Transform InsufficientCoffeePanel;
    GameObject selectMessage;
    Text priceText;
    /// <summary>
    /// The image sprite read in Start, which RestoreEmptySprite puts back.
    /// </summary>
    private Sprite emptySprite;

    /// <summary>
    /// Finds the "LockPanel" child on first use and keeps the result.
    /// </summary>
    public Transform LockPanel
    {
        get
        {
            if (lockPanel == null)
            {
                lockPanel = transform.Find("LockPanel");
            }
            return lockPanel;
        }
        set
        {
            lockPanel = value;
        }
    }

    /// <summary>
    /// Runs on destroy; Start uses it to remove the level-start handler.
    /// </summary>
    event System.Action destroyEvent;
    private void OnDestroy()
    {        
        if (destroyEvent != null)
            destroyEvent();
    }

    // Use this for initialization
    void Start ()
    {
        powerupManager = Singleton<GameLogic>.Instance.powerupManager;
        priceText = GetComponentInChildren<Text>();
        if (priceText && powerup)
        {
            priceText.text = "" + powerup.price + " $";
        }

        LockPanel = transform.Find("LockPanel");
        if (LockPanel)
        {
            ProgressPanel = LockPanel.Find("ProgressPanel");
            InsufficientCoffeePanel = LockPanel.Find("InsufficientCofeePanel");
        }

        emptySprite = GetComponent<Image>().sprite;

        uiButton = GetComponent<UnityEngine.UI.Button>();
        // Only buttons that start out interactable are locked until onLevelStartedEvent turns them
        // back on.
        if (uiButton.interactable)
        {
            uiButton.interactable = false;

            GameLogic.EventHandler eh = new GameLogic.EventHandler(() =>
            {
                uiButton.interactable = true;
            });
            Singleton<GameLogic>.Instance.onLevelStartedEvent += eh;
            destroyEvent += () =>
            {
                // Skips removing the handler if the GameLogic instance is already gone when the
                // slot is destroyed.
                if (Singleton<GameLogic>.Instance != null)
                    Singleton<GameLogic>.Instance.onLevelStartedEvent -= eh;
            };
        }


        // Sounds are picked by GameObject name: delete, special attack, or the default power
        // sounds.
        if (gameObject.name == "Button_Delete")
        {
            selectSound = Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.deleteSelect;
            disabledSound = Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.deleteTower;
        }
        else if (gameObject.name == "Button_SA")
        {
            selectSound = Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.bonusSelect;
            disabledSound = Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.bonusDisabled;
        }
        else
        {
            selectSound = Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.powerSelect;
            disabledSound = Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.powerDisabled;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (paused)
            return;

        if (powerup == null)
            return;

        // The fill is 0 when the power is available; otherwise it follows the normalized restore
        // time.
        if (powerup.Available)
        {

            if (ProgressPanel)
            {
                ProgressPanel.GetComponent<Image>().fillAmount = 0f;
            }
        }
        else
        {
            if (ProgressPanel)
            {
                ProgressPanel.GetComponent<Image>().fillAmount = powerup.GetNormalizedTimeToRestore();
            }
        }

        

        // The panel only changes on a real transition; for example, with price 50, money 40 shows
        // it and money 50 hides it.
        if (InsufficientCoffeePanel != null)
        {
            if (!InsufficientCoffeePanel.gameObject.activeSelf)
            {
                if (Singleton<GameLogic>.Instance.moneyManager.money < powerup.price)
                {
                    InsufficientCoffeePanel.gameObject.SetActive(true);
                }
            }
            else
            {
                if (Singleton<GameLogic>.Instance.moneyManager.money >= powerup.price)
                {
                    InsufficientCoffeePanel.gameObject.SetActive(false);
                }
            }
        }
    }

    public void OnPointerDown()
    {
        if (paused)
            return;

        if (powerup == null)
            return;

        if (!GetComponent<Button>().interactable)
            return;

        // A power must be both available and affordable; the price is compared with money only,
        // and the money is not taken here.
        if (powerup.Available && powerup.price <= Singleton<GameLogic>.Instance.moneyManager.money)
        {

            GetComponentInParent<AudioSource>().PlayOneShot(selectSound);
            powerupManager.Selected = powerup;            

            DisplayTargetInfo(true);
        }
        else
        {
            // Being unavailable is reported before lack of money; Special powers get no
            // lack-of-time message and have their own lack-of-money message.
            if (!powerup.Available)
            {
                if(powerup.powerupType!=PowerupTypes.Special)
                    CanvasHelp.Instance.PowerLackTime();
            }
            else
            {
                if (powerup.powerupType != PowerupTypes.Special)
                    CanvasHelp.Instance.PowerLackMoney();
                else
                    CanvasHelp.Instance.BonusAttackLackMoney();
            }

            GetComponentInParent<AudioSource>().PlayOneShot(disabledSound);
        }
        
    }

    public void OnDeselect()
    {
        if (paused)
            return;

        // While PowerupManager locks the selection, the select message stays on screen.
        if(!Singleton<GameLogic>.Instance.powerupManager.selectionLocked)
            DisplayTargetInfo(false);
    }

    /// <summary>
    /// Keeps at most one select message under the Canvas; if no Canvas is found, nothing changes.
    /// </summary>
    public void DisplayTargetInfo(bool value)
    {
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null)
            return;


        if (value)
        {
            if (powerup.selectPrefab != null && selectMessage == null)
            {
                selectMessage = GameObject.Instantiate(powerup.selectPrefab);
                selectMessage.transform.SetParent(canvas.transform, false);
            }
        }
        else
        {
            if (selectMessage != null)
            {
                Destroy(selectMessage);
            }
            selectMessage = null;
        }
    }

    /// <summary>
    /// The scale is inverted: an available power gets scale 0, hiding the progress panel, and an
    /// unavailable one gets scale 1.
    /// </summary>
    public void SetAvailable(bool val)
    {
        Vector3 newScale = new Vector3(0f, 0f, 0f);
        if (!val)
        {
            newScale = new Vector3(1f, 1f, 1f);
        }
        if (ProgressPanel)
            ProgressPanel.localScale=newScale;
    }

    /// <summary>
    /// Starting a drag needs availability and an interactable button, but not enough money.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (paused)
            return;

        if (!powerup)
            return;
        if (!powerup.Available)
            return;

        if (!GetComponent<Button>().interactable)
            return;

        GameObject draggedIcon = GameObject.Instantiate(powerup.PowerupDragIcon);
        Singleton<UIEventManager>.Instance.draggedObject = draggedIcon;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (paused)
            return;

        if (Singleton<UIEventManager>.Instance.draggedObject == null)
            return;

        if (!GetComponent<Button>().interactable)
            return;

        // The screen point is turned into a world point, and its z is replaced with the UI_Drag
        // layer offset.
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y));
        pos.z = Singleton<GameLogic>.Instance.zOffsetManager.GetLayerOffset("UI_Drag"); 
        Singleton<UIEventManager>.Instance.draggedObject.transform.position = pos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (paused)
            return;

        if (Singleton<UIEventManager>.Instance.draggedObject == null)
            return;

        Destroy(Singleton<UIEventManager>.Instance.draggedObject);
    }

    /// <summary>
    /// Puts back the sprite from Start and clears the price text.
    /// </summary>
    public void RestoreEmptySprite()
    {
        GetComponent<Image>().sprite = emptySprite;
        transform.Find("PowerSlotPriceText").GetComponent<Text>().text = string.Empty;
    }
}
