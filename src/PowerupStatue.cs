/*
 * Turns an enemy into a statue for the power-up's duration. OnStart pauses its Pausable
 * components, disables its colliders, swaps every renderer's shader and adds the Statue move
 * modifier. It records each change so OnStop can undo it, then plays the end effects. Engage
 * accepts only unpaused Enemy-tagged objects and, for a boss, blocks its fall and stops its alarm.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PowerupStatue : PowerupWithDuration {
	public GameObject prefabDice;
	public GameObject prefabDebris;
	public GameObject prefabEnd;
	public Shader shader;

	/// <summary>
	/// Components paused in OnStart, kept so OnStop resumes exactly these.
	/// </summary>
	private List<Pausable> pausables;
	private Collider2D[] colliders;

	/// <summary>
	/// Original shader of each renderer, restored in OnStop.
	/// </summary>
	private Dictionary<Renderer, Shader> materials;
	private GameObject prefabInstance;
	private GameObject prefabInstanceA;
	private GameObject prefabInstanceB;

	protected override void OnStart () {
		// play poof
		prefabInstance = Instantiate (prefabDice);
		prefabInstance.transform.position = target.transform.position;
		prefabInstanceA = Instantiate (prefabDebris);
		prefabInstanceA.transform.position = target.transform.position;

		// pause
		pausables = target.GetComponentsInChildren<Pausable> ().ToList ();
		foreach (var p in pausables) {
			p.Pause ();
		}

		// disable colliders
		colliders = target.GetComponentsInChildren<Collider2D> ();
		foreach (var c in colliders) {
			c.enabled = false;
		}

		// additional components
		var ps = target.GetComponents<Pausable> ();
		foreach (var p in ps) {
			p.Pause ();
		}
		pausables.AddRange (ps);
		target.GetComponent<Collider2D> ().enabled = false;

		// apply shader
		var rs = target.GetComponentsInChildren<Renderer> ();
		materials = new Dictionary<Renderer, Shader> ();
		foreach (var r in rs) {
			// Saving the shader before replacing it is what lets OnStop put the original back.
			materials [r] = r.material.shader;
			r.material.shader = shader;
		}

	
		EnemyStats stats = target.GetComponent<EnemyStats>();
		if (stats != null) {
			// Statue is one of the modifiers that PowerupTelephone treats as an interrupt.
			stats.moveModifier.AppendModifier (ModifiedState.Statue);
		}
	}

	protected override void OnStop () {
		// unpause
		foreach (var p in pausables) {
			p.Resume ();
		}

		// enable colliders
		foreach (var c in colliders) {
			c.enabled = true;
		}
		target.GetComponent<Collider2D> ().enabled = true;

		// remove shader
		foreach (var m in materials) {
			m.Key.material.shader = m.Value;
		}

		// Handing back to powerupManager ends the per-frame OnStop calls made by
		// PowerupWithDuration once the timer runs out.
		Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup (this);

		// play poof
		prefabInstanceB = Instantiate (prefabEnd);
		prefabInstanceB.transform.position = target.transform.position;
		prefabInstanceA = Instantiate (prefabDebris);
		prefabInstanceA.transform.position = target.transform.position;

		// return speed back
		EnemyStats stats = target.GetComponent<EnemyStats>();
		if (stats != null) {
			stats.moveModifier.RemoveModifier(ModifiedState.Statue);
		}
	}

	public override bool Engage (GameObject go, Vector3 targetPos) {
		bool valid = false;
		if (go.tag == Tags.Enemy.ToString ()) {
			// An already paused enemy is refused, and this power-up is handed back at once.
			if (!go.GetComponent<Pausable> ().Paused) {
				base.Engage (go, targetPos);
				var om = go.GetComponent<EnemyBossMove> ();
				if (om != null) {
					om.BlockFall ();
					var ba = go.GetComponentInChildren<BossJukeboxFall> ();
					if (ba != null) {
						ba.StopAlarm ();
					}
				}

                valid = true;
			} else {
				// Only this branch hands the power-up back; an object not tagged Enemy just
				// reports failure.
				Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup (this);
			}
		}

		RaiseEngagedEvent (valid);
		return valid;
	}
}
