/*
 * Handles input on a placed tower and forwards it as events: presses go to the tower manager and
 * UIEventManager, and drops go to UIEventManager. Pointer down raises towerClickEvent, and
 * eventUsed stops pointer up from raising it a second time. There is also a timed hold path: while
 * waitForPressInterval is set, Update counts interval down, then PerformAction engages the
 * PowerupSpecialDescriptor powerup on the parent object if money covers its price. Releasing the
 * press or dragging off the tower clears the wait.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TowerClick : Pausable, IPointerDownHandler, IPointerUpHandler, IDropHandler, ISelectable, IDragHandler
{

    private float pressInterval = 2;
    private float interval;
    private GameObject twoTapInstance = null;
    private bool waitForPressInterval = false;
    private bool actionPerformed = false;
    private bool actionCancelled = false;
    private Custom2DRaycaster raycaster;

    private PowerupDescriptor pd;

    private bool eventUsed;

    #region Event Handler
    public event UIEventManager.UIEventHandler towerClickEvent;
    public event UIEventManager.UIEventHandler towerDropEvent;

    /// <summary>
    /// Virtual so subclasses can bind more. The descriptor is looked up by object name and stays
    /// null if no such object exists.
    /// </summary>
    protected virtual void Init()
    {
        // Binding
        GameObject special = GameObject.Find("PowerupSpecialDescriptor");

        if (special != null)
        {
            pd = special.GetComponent < PowerupDescriptor >();
        }
    }

    // Use this for initialization
    void Start()
    {
        towerClickEvent += Singleton < GameLogic >.Instance.towerManager.OnTowerPressed;
        towerClickEvent += Singleton < UIEventManager >.Instance.OnPointerDown;

        towerDropEvent += Singleton < UIEventManager >.Instance.OnDrop;

        Init();

        // The raycaster is taken from the main camera; OnPointerDown queries it.
        raycaster = Camera.main.GetComponent < Custom2DRaycaster >();
    }

    void PerformAction()
    {
        actionPerformed = true;

        if (Singleton < GameLogic >.Instance.moneyManager.money >= pd.price)
        {
            Singleton < GameLogic >.Instance.powerupManager.EngagePowerup(transform.parent.gameObject, pd);
        }

        if (twoTapInstance != null)
        {
            Destroy(twoTapInstance);
        }
    }

    void Update()
    {
        if (waitForPressInterval)
        {
            if (interval > 0)
            {
                interval -= Time.deltaTime;
            }
            else
            {
                waitForPressInterval = false;

                // Runs once per wait, because waitForPressInterval is cleared first.
                PerformAction();
            }
        }
    }

    #endregion

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (raycaster.GetCurrentPriorityHolder() == null)
        {
        }

        towerClickEvent(this, eventData);
        eventUsed = true;

    }

    public void OnPointerUp(PointerEventData eventData)
    {

        if (waitForPressInterval)
        {
            waitForPressInterval = false;

            Debug.Log("TowerClick: Action cancelled");
        }


        if (!actionPerformed)
        {
            // Raises the click on release only when pointer down did not already raise it and no
            // hold action ran.
            if (!eventUsed)
            {
                towerClickEvent(this, eventData);
            }
        }

        // Reset so the next press starts fresh.
        eventUsed = false;
        

        if (twoTapInstance != null)
        {
            Destroy(twoTapInstance);
        }

    }


    /// <summary>
    /// Selection targets the parent object rather than this one.
    /// </summary>
    public GameObject SelectionTarget
    {
        get
        {
            return this.transform.parent.gameObject;
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        towerDropEvent(this, eventData);
    }

    void CancelAction()
    {
        waitForPressInterval = false;
        if (twoTapInstance != null)
        {
            Destroy(twoTapInstance);
        }
    }


    public void OnDrag(PointerEventData eventData)
    {
        // Dragging off this object cancels a pending hold action. The hovered list holds the
        // objects under the pointer.
        if (!eventData.hovered.Contains(gameObject))
        {

            CancelAction();
        }
    }
}
