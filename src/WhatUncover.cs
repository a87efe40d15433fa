using UnityEngine;
using DG.Tweening;

/// <summary>
/// Hidden enemy that uncovers when its health runs out or, with useCooldown, after cooldown
/// seconds.
/// </summary>
public class WhatUncover : Pausable {
    public bool useCooldown;

	public EnemyTypes replaceType;

	int uncover_trg = Animator.StringToHash("Uncover");

	public float cooldown;
	private float cd;
    private Health hscr;

	void Start(){
		cd = cooldown;
        hscr = GetComponent<Health>();
	}
	
	// Update is called once per frame
	void Update () {

        if (paused)
        {
            return;
        }

		// Checked before the cooldown so death uncovers even if the cooldown is not used.
		if(hscr.CurrentHealth <= 0){
			Uncover ();
		}

        if (!useCooldown)
        {
            return;
        }

		if(cd > 0){
			cd -= Time.deltaTime;
		}else{
			Uncover();
		}

	}

	public void Uncover(){
		StateMachine sm = GetComponent<StateMachine>();
		sm.SetTrigger(uncover_trg);

        // Disabling stops Update, so the trigger fires only once.
        this.enabled = false;
	}

	/// <summary>
	/// Spawns the replacement enemy at this position, pushes this one one unit back in z, and adds
	/// the replacement to the active wave.
	/// </summary>
	public void ReplaceHipster()
	{
		GameObject replacePrefab = Singleton<GameLogic>.Instance.CurrentEnemyDatabase[(int)replaceType];

		GameObject replacingHipster = Instantiate(replacePrefab);

		Vector3 pos = this.transform.position;
		pos.z -= 1;

		replacingHipster.transform.position = this.transform.position;

		this.transform.position = pos;

		Singleton<GameLogic>.Instance.waveManager.ActiveWave.AddToWave(replacingHipster, replacePrefab);

		RemoveLogic();
	}

	/// <summary>
	/// Strips movement, damage, health, physics and state logic, and the Enemy tag the waves count
	/// enemies by, so the remaining object no longer acts as an enemy.
	/// </summary>
	private void RemoveLogic()
	{
		tag = Tags.Untagged.ToString();
		Destroy(GetComponent<EnemyMove>());
		Destroy(GetComponent<EnemyDamage>());
		Destroy(GetComponent<EnemyHealth>());
		Destroy(GetComponent<RigAssembler>());
		Destroy(GetComponent<BoxCollider2D>());
		Destroy(GetComponent<Flashing>());
		Destroy(GetComponent<ShaderOverlayAnim>());
		Destroy(GetComponent<StateMachine>());
		Destroy(GetComponent<Rigidbody2D>());
		

	}
}
