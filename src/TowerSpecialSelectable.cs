/*
 * Special that needs a target first. Engage only listens for a pointer-down and switches on the
 * special weapon's target picking, and the timer it sets does not run yet. If the next
 * pointer-down hits a selectable with selectableTag, TowerSpecialDuration's start runs and the
 * countdown begins. A pointer-down on anything that is not a selectable cancels the weapon's
 * picking instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TowerSpecialSelectable : TowerSpecialDuration
{

    public Tags selectableTag;

    GameObject special;
    GameObject normal;
    StateMachine stateMachine;

    TowerShoot towerShoot;
    int specialCancel_trg = Animator.StringToHash("SpecialCancel");
    TowerHealth towerHealth;

    void Start()
    {
        // The weapon objects are cached once, in Start.
        normal = GetComponent<TowerTile>().WeaponNormal;
        special = GetComponent<TowerTile>().WeaponSpecial;
        stateMachine = GetComponent<StateMachine>();
    }

    protected override void OnStart()
    {
        // Does not call base, so there is no model swap, invincibility or countdown until a valid
        // target is clicked.
        Singleton<UIEventManager>.Instance.pointerDownEvent += OnPointerDown;

        TowerShootSpecialSelectableTarget tsst = special.GetComponent<TowerShootSpecialSelectableTarget>();
        if (tsst != null)
        {
            tsst.ActivateWeapon(this, true);
        }
    }

    protected override void OnStop()
    {
        Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;
        base.OnStop();
    }


    public override void Engage()
    {
        OnStart();
        cd = duration;
    }

    public void OnPointerDown(object caller, PointerEventData data)
    {   
        Debug.Log(caller + " on pointer down");
        // One-shot listener: every pointer-down removes it, whatever it hit.
        Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;

        ISelectable target = (caller as ISelectable);
        
        if (target!=null)
        {
            if (target.SelectionTarget.tag == selectableTag.ToString())
            {
                // Runs TowerSpecialDuration.OnStart: invincibility, hiding the normal weapon, the
                // model swap and engaged, so the cd set by Engage now counts down.
                base.OnStart();
            }
        }
        else
        {
            TowerShootSpecialSelectableTarget tsst = special.GetComponent<TowerShootSpecialSelectableTarget>();
            if (tsst != null)
            {
                // Nothing selectable was hit, so the weapon's picking is cancelled.
                tsst.ActivateWeapon(this,false);
            }
        }
    }
}
