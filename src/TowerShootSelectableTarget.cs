/*
 * Runs a gun whose target is chosen by hand. A tap on the tower, when the gun is enabled and not
 * locked, consumes the event and listens for the next global pointer-down. It also shows the
 * selection prompt on the Canvas and takes raycast priority with the gun's layerMask. The next
 * pointer-down gives the priority back; if it hit an ISelectable whose target carries
 * selectableTargetTag, detection switches to FIXED on that target. shootCount shots are then
 * armed. OnTargetDetect returns to the earlier mode once the fixed target is gone or its collider
 * is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TowerShootSelectableTarget : TowerShoot
{
    public GameObject selectEnemy;
    GameObject selectMessage;
    bool towerEngaged;
    TargetDetectionMode defaultTargetDetectionMode;

    Custom2DRaycaster raycaster;


    TowerClick _tc;
    /// <summary>
    /// Finds the first TowerClick under the parent on first use and caches it.
    /// </summary>
    TowerClick tc {
        get
        {
            if (_tc == null)
                _tc = transform.parent.GetComponentInChildren<TowerClick>();
            return _tc;
        }
    }

    public Tags selectableTargetTag;

    /// <summary>
    /// When false, taps on the tower never start picking by themselves.
    /// </summary>
    public bool activateClickListener;

    public override bool lockGun
    {
        get
        {
            // Locked while _lockGun is set or the cooldown cd is still positive.
            return _lockGun || cd > 0;
        }
    }

    protected override void Init()
    {
        if (activateClickListener) tc.towerClickEvent += OnTowerClicked;
        targetDetectEvent += OnTargetDetect;
        raycaster = Camera.main.GetComponent<Custom2DRaycaster>();
    }

    Transform disabledTarget;



    public virtual void OnTowerClicked(object caller, PointerEventData eventData)
    {
        if (!enabled)
            return;
        if (lockGun)
            return;
        // Marking the tap used keeps handlers that skip used events from acting on the same tap.
        if (eventData!=null)
            eventData.Use();
        Singleton<UIEventManager>.Instance.pointerDownEvent += OnTargetClicked;
        
        DisplayTargetInfo(true);
        // Further tower clicks are ignored until a target is clicked. The listener is added again
        // in OnTargetClicked when activateClickListener is set.
        tc.towerClickEvent -= OnTowerClicked;

        raycaster = Camera.main.GetComponent<Custom2DRaycaster>();
        // TakePriority may return null. The mask is set only when priority is granted.
        PriorityToken pt = raycaster.TakePriority(this);
        if (pt != null)
        {
            pt.mask = layerMask;
        }
    }

    public virtual void OnTargetClicked(object caller, PointerEventData eventData)
    {
        Debug.Log(caller + " on pointer down");
        // Priority is returned before the used check, so it is released on every path.
        raycaster.ReturnPriority(this);
        if (eventData!=null && eventData.used)
            return;
        
        //default
        if (caller != null)
        {
            ISelectable target = (caller as ISelectable);
            if (target is ISelectable && target.SelectionTarget != null && target.SelectionTarget.tag == selectableTargetTag.ToString())
            {
                // Saved so OnTargetDetect can restore it.
                defaultTargetDetectionMode = targetDetectionMode;
                targetDetectionMode = TargetDetectionMode.FIXED;
                fixedTarget = target.SelectionTarget.transform;

                CurrentTarget = fixedTarget;
                towerEngaged = true;
            }
        }
       
        Singleton<UIEventManager>.Instance.pointerDownEvent -= OnTargetClicked;
        DisplayTargetInfo(false);
        tc.towerClickEvent -= OnTowerClicked;
        // Removing before adding keeps at most one subscription.
        if (activateClickListener) tc.towerClickEvent += OnTowerClicked;
        // Arms the shot count from shootCount, whatever the click hit.
        _shootCount = shootCount;
    }

    void OnTargetDetect()
    {
        if (towerEngaged)
        {
            
            // The fixed target is treated as lost when it is destroyed or its collider is off.
            if (fixedTarget == null || !fixedTarget.GetComponent<Collider2D>().enabled)
            {
                targetDetectionMode = defaultTargetDetectionMode;
                towerEngaged = false;
            }
        }
    }



    public virtual void OnDeselect()
    {
         DisplayTargetInfo(false);
    }

    private void DisplayTargetInfo(bool value)
    {

        // Looks up the object named "Canvas". Without it, the prompt is neither shown nor removed.
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null) return;
        if (value)
        {
            // At most one prompt exists at a time.
            if (selectMessage == null) {
                selectMessage = Instantiate(selectEnemy);
                selectMessage.transform.SetParent(canvas.transform, false);
            }
        }
        else
        {
            if (selectMessage != null)
                Destroy(selectMessage);
            selectMessage = null;
        }
    }

    /// <summary>
    /// A gun switched on again after Init (as after a Lumpex freeze) listens to the tower's taps
    /// again, once.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        // raycaster is null only before Init, which makes the first subscription itself. Removing
        // before adding prevents a double handler.
        if (raycaster == null || !activateClickListener) return;
        tc.towerClickEvent -= OnTowerClicked;
        tc.towerClickEvent += OnTowerClicked;
    }

    void OnDisable()
    {
        tc.towerClickEvent -= OnTowerClicked;
        // Dropping the fixed target means a re-enabled gun does not aim at a stale choice.
        fixedTarget = null;
    }

    /// <summary>
    /// A tower gone while it waits for a target click hands back the pointer-down listener and the
    /// raycast priority, and removes the prompt.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (Singleton<UIEventManager>.Instance != null)
            Singleton<UIEventManager>.Instance.pointerDownEvent -= OnTargetClicked;
        if (raycaster != null) raycaster.ReturnPriority(this);
        DisplayTargetInfo(false);
    }
}
