/*
 * Base for a tower's special mode that swaps its visual model. OnStart destroys the normal model
 * and spawns the special one, carrying over the health wounds, handing its Animator to the tower's
 * StateMachine and firing SpecialStart. OnStop fires SpecialEnd and waits for the special model's
 * weaponNormalOnEvent. OnSpecialFinished then rebuilds the normal model, fires Idle and clears the
 * flag. Subclasses decide through Engage when the mode starts.
 */
using System;
using UnityEngine;

public abstract class TowerSpecial : Pausable
{
    public delegate void EventHandler(UnityEngine.Object caller);
    public event EventHandler specialBeginEvent;
    public event EventHandler specialFinishedEvent;

    public GameObject normalObject;
    public GameObject normalPrefab;
    public GameObject specialPrefab;
    protected GameObject specialObject;
    /// <summary>
    /// Stays true from OnStart until OnSpecialFinished, so it also covers the end animation.
    /// </summary>
    bool specialActivated = false;

    public bool SpecialActivated {
        get
        {
            return specialActivated;
        }
    }

    public abstract void Engage();
    
    protected int specialStart_trg = Animator.StringToHash("SpecialStart");
    protected int specialEnd_trg = Animator.StringToHash("SpecialEnd");
    protected int idle_trg = Animator.StringToHash("Idle");
    
    protected virtual void OnStart() {
        specialActivated = true;

        // The normal model is destroyed, not hidden, and is rebuilt from normalPrefab when the
        // special finishes.
        Destroy(normalObject);
        specialObject = Instantiate(specialPrefab);
        specialObject.transform.SetParent(transform, false);
        // Passing NormalizedHealth lets the new model show the same damage.
        specialObject.GetComponent<TowerWounds>().RactivateWounds(GetComponent<Health>().NormalizedHealth);
        // GetComponentInParent also checks the object itself. Since the model is a child, this
        // finds the StateMachine on the tower or above it.
        StateMachine sm = specialObject.GetComponentInParent<StateMachine>();
        sm.ReplaceAnimator(specialObject.GetComponent<Animator>());
        sm.SetTrigger(specialStart_trg);

        if (specialBeginEvent != null)
            specialBeginEvent.Invoke(this);
    }
    protected virtual void OnStop()
    {
        // Without a special model, nothing happens and the mode stays flagged as active.
        if (specialObject != null)
        {
            TowerEvents events = specialObject.GetComponent<TowerEvents>();
            specialObject.GetComponentInParent<StateMachine>().SetTrigger(specialEnd_trg);

            // The swap back waits until the special model's animation raises this event.
            events.weaponNormalOnEvent += OnSpecialFinished;
        }
    }

    protected void OnSpecialFinished()
    {
        TowerEvents events = specialObject.GetComponent<TowerEvents>();
        // Unsubscribes first, so each stop swaps back only once.
        events.weaponNormalOnEvent -= OnSpecialFinished;

        Destroy(specialObject);

        normalObject = Instantiate(normalPrefab);
        normalObject.transform.SetParent(transform, false);
        normalObject.GetComponent<TowerWounds>().RactivateWounds(GetComponent<Health>().NormalizedHealth);
        StateMachine sm = normalObject.GetComponentInParent<StateMachine>();
        sm.ReplaceAnimator(normalObject.GetComponent<Animator>());
        sm.SetTrigger(idle_trg);

        specialActivated = false;

        if (specialFinishedEvent != null)
            specialFinishedEvent.Invoke(this);
    }
}
