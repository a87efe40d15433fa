/*
 * Drives one tower slot button in the level HUD. A press or drag is accepted only when the game is
 * not paused, the Button is interactable, a towerDescriptor is set, the tower is available and the
 * coffee amount covers its price. An accepted press makes this the tower manager's selected
 * descriptor; an accepted drag spawns the tower's drag icon as UIEventManager's draggedObject and
 * moves it with the pointer. Each frame, Update sizes the progress bar by the restore time and
 * shows the insufficient-coffee panel while coffee is short. The button stays non-interactable
 * until the level starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class TowerButton : Pausable, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    private TowerDescriptor _towerDescriptor;
    private TowerManager towerManager;
    private Transform lockPanel;
    private Transform ProgressPanel;
    private Transform InsufficientCoffeePanel;

    /// <summary>
    /// Looked up by child name on first read if not yet set. A missing child leaves it null, which
    /// callers test before use.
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
    /// Rest position, scale and sibling index are captured on first selection and restored on
    /// deselection.
    /// </summary>
    private Vector3 initPos;
    private Vector3 initScale;
    private int sibIndex;
    private bool initPosInitialized;

    public TowerDescriptor towerDescriptor
    {
        get
        {
            return _towerDescriptor;
        }

        set
        {
            _towerDescriptor = value;
        }
    }

    public bool buttonIsSelected;
    public bool deselectionReverseWave;

    private bool _lock;

    /// <summary>
    /// A locked button is not re-enabled when the level starts.
    /// </summary>
    public bool locked
    {
        get
        {
            return _lock;
        }

        set
        {
            _lock = value;
        }
    }

    public int index;

    private UnityEngine.UI.Button uiButton;

    private Sprite emptySprite;

    // Use this for initialization
    void Start()
    {
		// Nothing is selected yet, so SetSelected(false) here only clears buttonIsSelected. The
		// real rest pose is captured on first selection, because initPosInitialized is reset
		// below.
		initPos = transform.localPosition;
        SetSelected(false);

        towerManager = Singleton<GameLogic>.Instance.towerManager;

        // Lock panel
        LockPanel = transform.Find("LockPanel");
        if (LockPanel)
        {
            ProgressPanel = LockPanel.Find("ProgressPanel");
            // These lookups use exact child names, so the names must match the prefab's hierarchy.
            InsufficientCoffeePanel = LockPanel.Find("InsufficientCofeePanel");
        }


        // The sprite present at start is kept as the empty-slot look for RestoreEmptySprite.
        emptySprite = GetComponent<Image>().sprite;

        initPosInitialized = false;

        uiButton = GetComponent<Button>();

        // A button that is interactable in the prefab is disabled until onLevelStartedEvent fires,
        // then re-enabled unless locked. A button that starts non-interactable is left as it is.
        if (uiButton.interactable)
        {
            uiButton.interactable = false;

            GameLogic.EventHandler onStartHandler = delegate
            {
                if (!locked)
                {
                    uiButton.interactable = true;
                }
            };

            Singleton<GameLogic>.Instance.onLevelStartedEvent += onStartHandler;

            // The handler is held only in a local, so this destroyEvent closure is the only way to
            // unsubscribe it later. GameLogic may already be gone when the button is destroyed.
            destroyEvent += delegate {
                if (Singleton<GameLogic>.Instance != null)
                    Singleton<GameLogic>.Instance.onLevelStartedEvent -= onStartHandler;
            };
        }
    }

    #region Click Methods
    public void OnPointerDown()
    {

        if (paused)
        {
            return;
        }


        if (!GetComponent<Button>().interactable)
        {
            return;
        }

        if (towerDescriptor == null)
        {
            return;
        }

        // A coffee shortage is reported ahead of unavailability: if both checks fail, the
        // lack-of-coffee help is shown.
        if (!towerDescriptor.Available || Singleton<GameLogic>.Instance.coffeManager.CoffeAmount < towerDescriptor.price)
        {

            // Show help if not enough money available
            if (Singleton<GameLogic>.Instance.coffeManager.CoffeAmount < towerDescriptor.price)
            {
                CanvasHelp.Instance.TowerLackCoffee();
            }
            else
            {
                CanvasHelp.Instance.TowerLackTime();
            }

            GetComponentInParent < AudioSource >().PlayOneShot(Singleton < GameLogic >.Instance.GlobalDescriptor.gUISounds.towerDisabled);
            return;
        }

        // Only the manager's selected descriptor is set here; this method does not call
        // SetSelected.
        towerManager.SelectedDescriptor = towerDescriptor;
        GetComponentInParent < AudioSource >().PlayOneShot(Singleton < GameLogic >.Instance.GlobalDescriptor.gUISounds.towerSelect);
    }

    public void OnDeselected()
    {
        SetSelected(false);
    }
    #endregion

    void Update()
    {

        if (paused)
        {
            return;
        }

        if (towerDescriptor == null)
        {
            return;
        }

        // The progress bar's y scale is 0 when the tower is available and
        // GetNormalizedTimeToRestore otherwise. It is rewritten every unpaused frame.
        if (towerDescriptor.Available)
        {
            if (ProgressPanel)
            {
                ProgressPanel.transform.localScale = new Vector3(1, 0, 1);
            }
        }
        else
        {
            if (ProgressPanel)
            {
                ProgressPanel.transform.localScale = new Vector3(1, towerDescriptor.GetNormalizedTimeToRestore(), 1);
            }
        }

        if (InsufficientCoffeePanel != null)
        {
            // Updates the state of the Insufficient Coffee panel if theplayer was able to gain more money since last frame
            if (!InsufficientCoffeePanel.gameObject.activeSelf)
            {
                if (Singleton<GameLogic>.Instance.coffeManager.CoffeAmount < towerDescriptor.price)
                {
                    InsufficientCoffeePanel.gameObject.SetActive(true);
                }
            }
            else if (Singleton<GameLogic>.Instance.coffeManager.CoffeAmount >= towerDescriptor.price)
            {
                InsufficientCoffeePanel.gameObject.SetActive(false);
            }
        }
    }


    #region Visual Action
    /// <summary>
    /// Returns the tween sequence so callers can wait on it or chain it. A button that is already
    /// in the requested state gets an empty sequence, and only the flag is set.
    /// </summary>
    public Sequence SetSelected(bool value)
    {

        Sequence seq = DOTween.Sequence();

        if (value)
        {
            if (!buttonIsSelected)
            {
                if (!initPosInitialized)
                {
                    initPos = transform.localPosition;
                    initScale = transform.localScale;
                    sibIndex = transform.GetSiblingIndex();
                    initPosInitialized = true;
                }

                // For example, a rest x of 100 and scale 1 animate to x 120 and scale 1.25 over
                // half a second.
                seq.Append(transform.DOLocalMoveX(initPos.x + 20, 0.5f));
                seq.Join(transform.DOScale(initScale * 1.25f, 0.5f));

                // Moving to the last sibling draws the enlarged button above its neighbours.
                // Deselection puts it back at the saved index.
                transform.SetSiblingIndex(transform.parent.childCount - 1);
               
            } 
            buttonIsSelected = true;
           
        } 
        else
        {
            if (buttonIsSelected)
            {
                seq.Append(transform.DOLocalMoveX(initPos.x, 0.5f));
                seq.Join(transform.DOScale(initScale, 0.5f));
                transform.SetSiblingIndex(sibIndex);
            }
            buttonIsSelected = false;
        }

        return seq;
    }

 

    /// <summary>
    /// Hides the progress bar (scale 0) when available and fills it (scale 1) when not. Update
    /// overwrites this every unpaused frame while a descriptor is set.
    /// </summary>
    public void SetAvailable(bool val)
    {
        Vector3 scale = new Vector3(0, 0, 0);

        if(!val)
        {
            scale = new Vector3(1,1,1);
        }

        if(ProgressPanel)
            ProgressPanel.localScale = scale;
    }
    #endregion

    #region UI Event Handler
    /// <summary>
    /// Uses the same gates as OnPointerDown, but a failed check returns silently, with no help text
    /// or sound.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (paused)
        {
            return;
        }

        if (!towerDescriptor)
        {
            return;
        }

        if (!GetComponent<Button>().interactable)
        {
            return;
        }

        if(!towerDescriptor.Available || Singleton<GameLogic>.Instance.coffeManager.CoffeAmount < towerDescriptor.price)
        {
            return;
        }

        GameObject g = Instantiate(towerDescriptor.TowerDragIcon);
        g.transform.localScale = 1 * g.transform.localScale;
        Singleton<UIEventManager>.Instance.draggedObject = g;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (paused)
        {
            return;
        }

        if (!towerDescriptor)
        {
            return;
        }

        if (!GetComponent<Button>().interactable)
        {
            return;
        }

        if (!towerDescriptor.Available || Singleton<GameLogic>.Instance.coffeManager.CoffeAmount < towerDescriptor.price)
        {
            return;
        }

        // A drag begun while the tower was not available has no icon, even if it is available now.
        if (Singleton<UIEventManager>.Instance.draggedObject == null)
        {
            return;
        }

        // The pointer's screen position is turned into a world point, and z is replaced by the
        // UI_Drag layer offset so the icon draws at that depth.
        Vector3 pos = Camera.main.ScreenToWorldPoint(eventData.position);
        pos.z = Singleton<GameLogic>.Instance.zOffsetManager.GetLayerOffset("UI_Drag");
        Singleton<UIEventManager>.Instance.draggedObject.transform.position = pos;


    }

    /// <summary>
    /// Runs without the pause and price checks, so an icon created at drag start is removed even if
    /// those conditions changed during the drag.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (Singleton<UIEventManager>.Instance.draggedObject != null)
        {
            Destroy(Singleton<UIEventManager>.Instance.draggedObject);
        }
    }
    #endregion



    /// <summary>
    /// Resets the slot to the sprite saved at start and clears its price label.
    /// </summary>
    public void RestoreEmptySprite()
    {
        GetComponent<Image>().sprite = emptySprite;
        transform.Find("TowerSlotPriceText").GetComponent<Text>().text = string.Empty;
    }

    /// <summary>
    /// Holds cleanup actions registered in Start, which OnDestroy runs.
    /// </summary>
    private event System.Action destroyEvent;

    void OnDestroy()
    {
        if (destroyEvent != null)
            destroyEvent();
    }
}
