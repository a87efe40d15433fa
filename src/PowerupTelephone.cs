/*
 * Puts an enemy on the phone for the power-up's duration. OnStart disables its EnemyDamage, sets
 * the phoning animator bool and start trigger, and subscribes to its death and its appended
 * modifiers. Death or a Statue or Bump modifier calls Interrupt, which plays the stop animation
 * early and sets a flag so that OnStop does not repeat it. OnStop re-enables damage, unsubscribes
 * and hands the power-up back.
 */
using UnityEngine;

public class PowerupTelephone : PowerupWithDuration, IInterruptable {
    private bool m_isInterrupted;

    /// <summary>
    /// Animator parameter hashes are computed once per instance instead of hashing strings at each
    /// call.
    /// </summary>
    private int phoneStartHash = Animator.StringToHash("PhoneStart");
    private int phoneEndHash = Animator.StringToHash("PhoneStop");
    private int boolIsPhoning = Animator.StringToHash("IsPhoning");

    public void Interrupt() {
        // Set first so that OnStop skips sending the stop trigger a second time.
        m_isInterrupted = true;
		var stateMachine = target.GetComponent<StateMachine> ();
		stateMachine.SetBool (boolIsPhoning, false);
		stateMachine.SetTrigger (phoneEndHash);
    }

	protected override void OnStart () {
		
        var enemyStats = target.GetComponent<EnemyStats>();

		var stateMachine = target.GetComponent<StateMachine> ();
		target.GetComponent<EnemyDeath>().deathEvent += OnTargetDeath;

        var enemyDamage = target.GetComponent<EnemyDamage>();
        if (enemyDamage != null) {
            enemyDamage.enabled = false;
        }
        
		stateMachine.SetBool (boolIsPhoning, true);
        // Clears any PhoneStop trigger left from an earlier call so it cannot end this one as soon
        // as it starts.
        stateMachine.ResetTrigger(phoneEndHash);
		stateMachine.SetTrigger (phoneStartHash);

        enemyStats.modifierAppended += OnModifierAppended;
	}

    private void OnModifierAppended(object caller, ModifiedState modifierType) {
        if (modifierType == ModifiedState.Statue || modifierType == ModifiedState.Bump) {
            Interrupt();
        }
    }

    private void OnCallerDeath(object caller) {
        Interrupt();
    }

    private void OnTargetDeath(object caller) {
        Interrupt();
    }

    protected override void OnStop () {
        // After an interrupt, the stop animation has already been triggered.
        if (!m_isInterrupted) {
            var stateMachine = target.GetComponent<StateMachine> ();
            stateMachine.SetBool (boolIsPhoning, false);
            stateMachine.SetTrigger (phoneEndHash);
        }
		var enemyDamage = target.GetComponent<EnemyDamage> ();
		if (enemyDamage != null) {
			enemyDamage.enabled = true;
		}
		// The call is over, so later deaths and modifiers no longer reach this power-up.
		target.GetComponent<EnemyDeath>().deathEvent -= OnTargetDeath;
		target.GetComponent<EnemyStats>().modifierAppended -= OnModifierAppended;
        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup (this);
	}
		
	public override bool Engage (GameObject go, Vector3 targetPos) {
		bool valid = false;

		var stats = go.GetComponent<EnemyStats> ();
		// Accepts only Enemy-tagged objects not already flagged Phone and of neither the Crab nor
		// the What type; everything else hands the power-up back.
		if (go.tag == Tags.Enemy.ToString () && (stats.modifiedState & ModifiedState.Phone) == 0 && stats.type != EnemyTypes.Crab && stats.type != EnemyTypes.What) {
			base.Engage (go, targetPos);
            valid = true;
		} else {
			Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup (this);
		}

		RaiseEngagedEvent (valid);
		return valid;
	}

}
