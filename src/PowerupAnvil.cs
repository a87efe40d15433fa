/*
 * Bumps an enemy as a timed power. Engage accepts only a target tagged "Enemy" that is not already
 * bumped. A Skater that is riding only gets the BumpStart trigger, and the power fails. Once
 * accepted, OnStart adds the Bump move modifier and flag, spawns the bump effect and starts the
 * bump animations, and OnStop reverses them and asks PowerupManager to destroy the power. Engage
 * always reports its result through RaiseEngagedEvent.
 */
using UnityEngine;

public class PowerupAnvil : PowerupWithDuration
{
    GameObject bump_b;
    GameObject bump_r;
    public GameObject bumpBase;

    /// <summary>
    /// The animator trigger hashes are computed once per instance.
    /// </summary>
    int bumpStartHash = Animator.StringToHash("BumpStart");
    int bumpEndHash = Animator.StringToHash("BumpStop");
    readonly int phoneStopHash = Animator.StringToHash("PhoneStop");
    int hitHash = Animator.StringToHash("Hit");

    protected override void OnStart()
    {
        ModifiedState enemyState = target.GetComponent<EnemyStats>().modifiedState;
        // The Bump flag is checked again, so a target that is already bumped gets no second effect
        // or modifier.
        if (target.tag == "Enemy" && (enemyState & ModifiedState.Bump) == 0)
        {
            bump_b = GameObject.Instantiate(bumpBase);
            bump_b.transform.SetParent(target.transform, false);

            EnemyStats stats = target.GetComponent<EnemyStats>();
            stats.moveModifier.AppendModifier(ModifiedState.Bump);
            stats.modifiedState = stats.modifiedState | ModifiedState.Bump;

            StateMachine sm = target.GetComponent<StateMachine>();
            sm.ResetTrigger(bumpEndHash);
            sm.SetTrigger(bumpStartHash);

            bump_b.GetComponent<Animator>().SetTrigger(bumpStartHash);
        }
    }

    protected override void OnStop()
    {
        StateMachine sm = target.GetComponent<StateMachine>();
        EnemyStats stats = target.GetComponent<EnemyStats>();

        sm.SetTrigger(bumpEndHash);
        bump_b.GetComponent<Animator>().SetTrigger(bumpEndHash);
        // Clears any pending PhoneStop and Hit triggers as the bump ends.
        sm.ResetTrigger(phoneStopHash);
        sm.ResetTrigger(hitHash);

        stats.moveModifier.RemoveModifier(ModifiedState.Bump);
        // Only the Bump bit is cleared; other modified-state flags stay as they were.
        stats.modifiedState = stats.modifiedState & ~ModifiedState.Bump;

        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup(this);
    }

    public override bool Engage(GameObject go, Vector3 targetPos)
    {
        EnemyStats stats = go.GetComponent<EnemyStats>();
        ModifiedState enemyState = stats.modifiedState;
        bool succeeded = false;
        if (go.tag == "Enemy" && (enemyState&ModifiedState.Bump)==0)
        {

            // A riding Skater plays the bump start but is not stored as the target, so the timed
            // effect never starts for it.
            if (stats.type == EnemyTypes.Skater && stats.moveModifier.HasModifier(ModifiedState.SkaterRide))
            {
                StateMachine sm = go.GetComponent<StateMachine>();
                sm.SetTrigger(bumpStartHash);
            }
            else
            {
                base.Engage(go, targetPos);
                succeeded = true;
            }
        }

        // Rejected targets report false too.
        RaiseEngagedEvent(succeeded);

        return succeeded;
    }
}
