/*
 * SetIdle picks an idle animation variant, triggers it and raises stateStartEvent; OnIdleEnd
 * raises stateStopEvent.
 */
using System;
using UnityEngine;

public class BossIdle : MonoBehaviour, IBossState {
    StateMachine sm;
    int idleTrg = Animator.StringToHash("StartIdle");
    int idleIdxInt = Animator.StringToHash("IdleIndex");

    void Awake() {
        sm = GetComponent<StateMachine>();
    }

    public BossState state {
        get {
            return BossState.Idle;
        }
    }

    public delegate void StateHandler(object caller);
    public event StateHandler stateStartEvent;
    public event StateHandler stateStopEvent;
    
    public void SetIdle(int idx=-1)
    {
        if(idx < 0) {
            // Range with int arguments excludes the maximum, so the random index is 1 or 2.
            idx = UnityEngine.Random.Range(1, 3);
        }
        // The index is set before the trigger so the animator sees it when the transition fires.
        sm.SetInteger(idleIdxInt, idx);
        sm.SetTrigger(idleTrg);

        if(stateStartEvent != null) {
            stateStartEvent(this);
        }
    }

    public void OnIdleEnd() {
        if(stateStopEvent != null) {
            stateStopEvent(this);
        }
    }

}
