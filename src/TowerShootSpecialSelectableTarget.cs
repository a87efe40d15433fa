/*
 * Target-picking gun like TowerShootSelectableTarget, but picking is switched on and off from
 * outside through ActivateWeapon rather than by taps on the tower. The next pointer-down ends
 * picking. A hit on an ISelectable whose target carries selectableTargetTag fixes detection on
 * that target and arms shootCount shots. OnTargetDetect returns to the earlier detection mode once
 * that target is gone or its collider is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TowerShootSpecialSelectableTarget : TowerShoot
{
    public GameObject selectEnemy;
    GameObject selectMessage;
    bool towerEngaged;
    TargetDetectionMode defaultTargetDetectionMode;

    Custom2DRaycaster raycaster;


    TowerClick _tc;
    TowerClick tc
    {
        get
        {
            if (_tc == null)
                _tc = transform.parent.GetComponentInChildren<TowerClick>();
            return _tc;
        }
    }

    public Tags selectableTargetTag;

    public override bool lockGun
    {
        get
        {
            return _lockGun || cd > 0;
        }
    }

    protected override void Init()
    {
        targetDetectEvent += OnTargetDetect;
        raycaster = Camera.main.GetComponent<Custom2DRaycaster>();
    }

    Transform disabledTarget;



    /// <summary>
    /// true starts picking: listener, prompt and raycast priority, with no enabled or lock check.
    /// false undoes all three.
    /// </summary>
    public virtual void ActivateWeapon(object caller, bool val)
    {
        if (val)
        {
            Debug.Log("Powerup 1");
            Singleton<UIEventManager>.Instance.pointerDownEvent += OnTargetClicked;

            DisplayTargetInfo(true);

            raycaster = Camera.main.GetComponent<Custom2DRaycaster>();
            PriorityToken pt = raycaster.TakePriority(this);
            if (pt != null)
            {
                pt.mask = layerMask;
            }
        }
        else
        {
            Singleton<UIEventManager>.Instance.pointerDownEvent -= OnTargetClicked;
            DisplayTargetInfo(false);
            raycaster = Camera.main.GetComponent<Custom2DRaycaster>();
            raycaster.ReturnPriority(this);
        }

    }

    public virtual void OnTargetClicked(object caller, PointerEventData eventData)
    {
        Debug.Log(caller + " on pointer down");
        // Unsubscribes first, so a single pointer-down ends picking whether or not it was already
        // used.
        Singleton<UIEventManager>.Instance.pointerDownEvent -= OnTargetClicked;
        raycaster.ReturnPriority(this);
        if (eventData != null && eventData.used)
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

        DisplayTargetInfo(false);
        // Arms the shot count whatever the click hit.
        _shootCount = shootCount;
    }

    void OnTargetDetect()
    {
        if (towerEngaged)
        {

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
            if (selectMessage == null)
            {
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

    void OnDisable()
    {
        // Only the fixed target is cleared on disable. No listener is touched here.
        fixedTarget = null;
    }
}
