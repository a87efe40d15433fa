/*
 * Tracks the layer-0 state of one primary Animator among this object's children and copies
 * parameter and speed changes to all child animators. Each frame, Update compares the current
 * state hash with the stored one. It raises stateChangedEvent with the old and new hashes on a
 * change, and stateStayEvent otherwise. allAnimators is gathered once in Awake, so animators added
 * later are not included. ReplaceAnimator swaps only the primary animator, which state tracking
 * and GetTrigger read.
 */
using UnityEngine;

public class StateMachine : MonoBehaviour {
    public delegate void StateChangedHandler(int oldStateHash, int newStateHash);
    public delegate void StateStayHandler(int stateHash);

    private Animator animator;
    private Animator[] allAnimators;

    private int currentState;
    private float idleMainCooldown;

    public int CurrentState {
        get {
            return currentState;
        }
    }

    public event StateChangedHandler stateChangedEvent;
    public event StateStayHandler stateStayEvent;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        currentState = info.fullPathHash;

        allAnimators = GetComponentsInChildren<Animator>();
    }

    private void Update()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        if(info.fullPathHash != currentState)
        {
            if (stateChangedEvent != null)
                stateChangedEvent(currentState, info.fullPathHash);

            // The stored hash updates after the event, so handlers still see the old value in
            // CurrentState.
            currentState = info.fullPathHash;
        }
        else
        {
            if (stateStayEvent != null)
                stateStayEvent(currentState);
        }
    }
    public void SetTrigger(int triggerHash)
    {
        // Zero hashes are ignored. The primary animator is also in allAnimators, so it receives
        // the trigger twice.
        if (triggerHash == 0)
            return;

        animator.SetTrigger(triggerHash);

        foreach(Animator anim in allAnimators)
        {
            // The null check skips animators destroyed since Awake.
            if (anim != null)
                anim.SetTrigger(triggerHash);
        }
    }

    public void ResetTrigger(int triggerHash)
    {
        if (triggerHash == 0)
            return;

        animator.ResetTrigger(triggerHash);

        foreach(Animator anim in allAnimators)
        {
            if (anim != null)
                anim.ResetTrigger(triggerHash);
        }
    }

    public bool GetTrigger(int triggerHash)
    {
        if (triggerHash == 0)
            return false;

        // Triggers are read through GetBool, on the primary animator only.
        return animator.GetBool(triggerHash);
    }

    public void SetInteger(int intHash, int value)
    {
        animator.SetInteger(intHash, value);

        foreach (Animator anim in allAnimators)
        {
            if (anim != null)
                anim.SetInteger(intHash, value);
        }
    }

    public void SetBool(int boolHash, bool value)
    {
        animator.SetBool(boolHash, value);

        foreach (Animator anim in allAnimators)
        {
            if (anim != null)
                anim.SetBool(boolHash, value);
        }
    }

    public float Speed
    {
        get
        {
            return animator.speed;
        }
        set
        {
            animator.speed = value;

            foreach (Animator anim in allAnimators)
            {
                if (anim != null)
                    anim.speed = value;
            }
        }
    }

    public void ReplaceAnimator(Animator newAnimator)
    {
        animator = newAnimator;
    }
}
