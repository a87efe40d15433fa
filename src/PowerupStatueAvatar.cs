/*
 * Turns an avatar into a statue for the duration: it pauses its Pausable components, swaps
 * renderer shaders and plays effects that follow it, then restores all of these and destroys its
 * own GameObject instead of using powerupManager. Unlike PowerupStatue, it leaves colliders and
 * move modifiers alone and accepts any unpaused object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PowerupStatueAvatar : PowerupWithDuration {
	public GameObject prefabDice;
	public GameObject prefabDebris;
	public GameObject prefabEnd;
	public Shader shader;

	private List<Pausable> pausables;

	private Dictionary<Renderer, Shader> materials;
	private GameObject prefabInstance;
	private GameObject prefabInstanceA;
	private GameObject prefabInstanceB;

	protected override void OnStart () {
		// pause
		pausables = target.GetComponentsInChildren<Pausable> ().ToList ();
		foreach (var p in pausables) {
			p.Pause ();
		}

		// additional components
		var ps = target.GetComponents<Pausable> ();
		foreach (var p in ps) {
			p.Pause ();
		}
		pausables.AddRange (ps);

		// play poof
		prefabInstance = Instantiate (prefabDice);
		prefabInstance.transform.position = target.transform.position;
		// Passing true keeps the world position just set while making the effect follow the
		// avatar.
		prefabInstance.transform.SetParent (target.transform, true);

		prefabInstanceA = Instantiate (prefabDebris);
		prefabInstanceA.transform.position = target.transform.position;
		prefabInstanceA.transform.SetParent (target.transform, true);

		// apply shader
		var rs = target.GetComponentsInChildren<Renderer> ();
		materials = new Dictionary<Renderer, Shader> ();
		foreach (var r in rs) {
			materials [r] = r.material.shader;
			r.material.shader = shader;
		}
	}

	protected override void OnStop () {
		// unpause
		foreach (var p in pausables) {
			p.Resume ();
		}
			

		// remove shader
		foreach (var m in materials) {
			// Skips renderers destroyed during the statue time; their entries remain in the
			// dictionary.
			if (m.Key != null) {
				m.Key.material.shader = m.Value;
			}
		}

		// play poof
		prefabInstanceB = Instantiate (prefabEnd);
		prefabInstanceB.transform.position = target.transform.position;
		prefabInstanceA = Instantiate (prefabDebris);
		prefabInstanceA.transform.position = target.transform.position;

		// remove myself
		Destroy(this.gameObject);
	}

	public override bool Engage (GameObject go, Vector3 targetPos) {
		bool valid = false;
		// The target must have a Pausable component; if it is already paused, the power-up removes
		// itself and reports failure.
		if (!go.GetComponent<Pausable> ().Paused) {
			base.Engage (go, targetPos);
			valid = true;
		} else {
			Destroy (this.gameObject);
		}

		RaiseEngagedEvent (valid);
		return valid;
	}
}
