/*
 * Makes an enemy attack towers in front of it. Each unpaused frame counts down the cooldown and,
 * unless atTable, casts a ray along attackDirection for attackRange on targetLayer. A hit on a
 * target goes to HandleHit: an enabled HipsterSkateEvents child turns it into a ride trick.
 * Otherwise it strikes the target's Health when the cooldown allows and halts EnemyMove. Without a
 * target, a halted enemy moves again and gets StopAttack. IsAttacking raises the start and stop
 * events on changes.
 */
using UnityEngine;

public class EnemyDamage : Pausable {

	public delegate void DamageHandler ();

	protected EnemyMove movescr;
	public int demage;
	public float cooldown;
	public Vector2 attackDirection;
	public float attackRange;
	/// <summary>
	/// An attack needs this at or below 0 and resets it to cooldown; Start also sets it, so the
	/// first strike waits one full cooldown.
	/// </summary>
	protected float cd;
	protected StateMachine state_machine;

	private bool _isAttacking;
	protected bool IsAttacking {
		get {
			return _isAttacking;
		}
		set {
			// Events fire only on a change, so repeated frames with the same value stay silent.
			if (_isAttacking != value) {
				if (value) {
					if (damageStartEvent != null)
						damageStartEvent();
				} else {
					if (damageStopEvent != null)
						damageStopEvent();
				}
			}
			_isAttacking = value;
		}
	}
	
	public LayerMask targetLayer;
	public Tags targetTag;

	public event DamageHandler damageStartEvent;
	public event DamageHandler damageStopEvent;

	protected int attack_trg = Animator.StringToHash("Attack");
	protected int hit_trg = Animator.StringToHash("Hit");
	protected int stop_attack_trg = Animator.StringToHash("StopAttack");


	protected int attackIndex_int = Animator.StringToHash("AttackIndex");
	protected int ridetrick_trg = Animator.StringToHash("RideTrick");

	private bool _atTable;
	public bool atTable {
		get { return _atTable; }
		set { _atTable = value; }
	}


	// Use this for initialization
	private void Start() {
		// Overrides any inspector value: targets are always towers.
		targetTag = Tags.Tower;
		movescr = GetComponent<EnemyMove>();
		cd = cooldown;
		state_machine = GetComponent<StateMachine>();
	}
	
	/// <summary>
	/// Returns true for any target-tagged object, even when the cooldown blocks the strike.
	/// </summary>
	protected virtual bool HandleHit(GameObject hitObject) {
		
		bool hit = false;
		if (hitObject.tag == targetTag.ToString())
		{
			//disable fighting if enemy is skating
			HipsterSkateEvents hse = GetComponentInChildren<HipsterSkateEvents>();
			if (hse == null || !hse.enabled) {
				Health health = hitObject.GetComponent<Health>();
				if (cd <= 0 && health != null)
				{
                    // A target with no health left gets StopAttack and no damage.
                    if (health.NormalizedHealth <= 0) {
                        state_machine.ResetTrigger(attack_trg);
                        state_machine.ResetTrigger(hit_trg);
                        state_machine.SetTrigger(stop_attack_trg);
                    }
                    else {
                        // The integer overload excludes 5, so the index is 1 to 4.
                        state_machine.SetInteger(attackIndex_int, Random.Range(1, 5));
                        state_machine.SetTrigger(attack_trg);
                        health.OnHit();
                        health.ConsumeHealth(demage);
                        // If this strike empties the target, the pending triggers are cleared.
                        if (health.NormalizedHealth <= 0) {
                            state_machine.ResetTrigger(hit_trg);
                            state_machine.ResetTrigger(attack_trg);
                        }
                        cd = cooldown;
                    }
                    
				}
				// Movement halts whenever the target has Health, cooldown or not.
				if(health != null)
					movescr.canMove = false;
			}
            else {
                state_machine.ResetTrigger(attack_trg);
                state_machine.ResetTrigger(hit_trg);
                state_machine.ResetTrigger(stop_attack_trg);
                state_machine.SetTrigger(ridetrick_trg);
            }
			hit = true;
		}
		else if(hitObject.tag != "Table"){
			movescr.canMove = true;
		}
		
		return hit;
	}
	
	// Update is called once per frame
	private void Update () {
		if (paused)
			return;
		// The cooldown keeps running while atTable.
		if(cd > 0) cd -= Time.deltaTime;
		
		if(atTable) return;

		bool attacked = false;
		RaycastHit2D attack = Physics2D.Raycast(transform.position, attackDirection, attackRange, (int)targetLayer);

		if (attack.collider != null && attack.collider.tag == targetTag.ToString()) {
			attacked = HandleHit(attack.collider.gameObject);
		} else if(!movescr.canMove){
			movescr.canMove = true;
			state_machine.SetTrigger(stop_attack_trg);
		}
		
		IsAttacking = attacked;
	}
}
