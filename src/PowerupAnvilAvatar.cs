/*
 * Plays the anvil bump animation on any target, without changing its stats. Engage always succeeds
 * and stores the target. OnStart fires the bump start trigger, and OnStop ends the bump, clears
 * pending PhoneStop and Hit triggers, and destroys this GameObject itself instead of going through
 * PowerupManager.
 */
using UnityEngine;

public class PowerupAnvilAvatar : PowerupWithDuration
{
    int bumpStartHash = Animator.StringToHash("BumpStart");
    int bumpEndHash = Animator.StringToHash("BumpStop");
    readonly int phoneStopHash = Animator.StringToHash("PhoneStop");
    int hitHash = Animator.StringToHash("Hit");

    protected override void OnStart()
    {
        StateMachine sm = target.GetComponent<StateMachine>();
        sm.ResetTrigger(bumpEndHash);
        sm.SetTrigger(bumpStartHash);
    }

    protected override void OnStop()
    {

        StateMachine sm = target.GetComponent<StateMachine>();

        sm.SetTrigger(bumpEndHash);
        sm.ResetTrigger(phoneStopHash);
        sm.ResetTrigger(hitHash);

        Destroy(this.gameObject);
    }

    public override bool Engage(GameObject go, Vector3 targetPos)
    {
        bool succeeded = false;
        base.Engage(go, targetPos);
        succeeded = true;
        RaiseEngagedEvent(succeeded);
        return succeeded;
    }
}
