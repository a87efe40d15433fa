/*
 * Drives an enemy's bicycle-kick attack. Update raycasts along attackDirection for a Health target
 * and fires the start trigger if that target still has health. While the attack runs, Update
 * counts elapsed time. CheckTimeOrTower, Kick, BicycleFinished and BicycleStarted are reached
 * through KaratekaEvents: they re-aim at the target, deal damage, and end the attack once the
 * target is gone or the time limit passes.
 */
using UnityEngine;

public class KaratekaBicycle : EnemyDamage {
    private float bicycleTimeEllapsed = 0f;
    private Health _currentHealthTarget = null;

    private Health currentHealthTarget {
        get { return _currentHealthTarget; }
        set { _currentHealthTarget = value; }
    }

    private int bicycle_start_trg = Animator.StringToHash("BicycleStart");
    private int bicycle_stop_trg = Animator.StringToHash("BicycleStop");

    /// <summary>
    /// Zero also means no limit, because CheckTimeOrTower compares the time only when this value is
    /// above zero.
    /// </summary>
    public float maxBicycleTime = -1; // < 0 => no limit

    void Update() {
        if (paused)
            return;

        // The cooldown keeps ticking even while atTable blocks new attacks.
        if (cd > 0)
            cd -= Time.deltaTime;

        if (atTable)
            return;

        if (!IsAttacking) {
            var ray = Physics2D.Raycast(transform.position, attackDirection, attackRange, targetLayer);
            if (ray.collider != null) {
                currentHealthTarget = ray.transform.GetComponent<Health>();

                //check if target's health is zero (when it was destroyed, as with the tofu animation)
                if (currentHealthTarget.NormalizedHealth <= 0f) {
                    // A depleted target, such as one that is being destroyed, gets no new attack;
                    // any stale attack and hit triggers are cleared instead.
                    state_machine.ResetTrigger(attack_trg);
                    state_machine.ResetTrigger(hit_trg);
                } else {
                    state_machine.SetTrigger(bicycle_start_trg);
                    // Resetting the timer here makes maxBicycleTime measure only this attack.
                    bicycleTimeEllapsed = 0f;
                    IsAttacking = true;
                    movescr.canMove = false;
                }
            }
        } else {
            bicycleTimeEllapsed += Time.deltaTime;
        }
    }

    public void CheckTimeOrTower() {
        var ray = Physics2D.Raycast(transform.position, attackDirection, attackRange, targetLayer);
        if(ray.collider != null) {
            currentHealthTarget = ray.transform.GetComponent<Health>();
        }
        else {
            currentHealthTarget = null;
        }

        var targetExists = ray.collider != null;
        // Example: with maxBicycleTime 3 and 3.2 seconds elapsed, the stop trigger fires even if a
        // target is still in range.
        var shouldFinish = !targetExists || (maxBicycleTime > 0 && bicycleTimeEllapsed >= maxBicycleTime);

        if(shouldFinish) {
            state_machine.SetTrigger(bicycle_stop_trg);
        }
    }

    public void Kick() {
        if(currentHealthTarget != null) {
            currentHealthTarget.OnHit();
            currentHealthTarget.ConsumeHealth(demage);
        }

        //check if healthTarget's health is zero (when it was destroyed, as with the tofu animation)
        if (currentHealthTarget == null || currentHealthTarget.NormalizedHealth <= 0f) {
            state_machine.ResetTrigger(hit_trg);
            state_machine.ResetTrigger(attack_trg);
        }
    }

    public void BicycleFinished() {
        movescr.canMove = true;
        IsAttacking = false;
        // Clears a start trigger that was set again while the attack played, so the kick does not
        // restart at once.
        state_machine.ResetTrigger(bicycle_start_trg);
    }

    public void BicycleStarted() {
        movescr.canMove = false; 
    }
}
