using System;
using UnityEngine;

/// <summary>
/// Base for timed effects: OnStart on engage, OnStop when the timer or a won round ends it.
/// </summary>
public abstract class PowerupWithDuration : Powerup {
	private float cd;
	public float duration;

	private bool engaged;

	protected abstract void OnStart ();
	protected abstract void OnStop ();

	protected virtual void ProtectedUpdate () {
	}

	protected virtual void Update () {
		if (paused) return;
		if (!engaged)
			return;

		if (target == null)
			return;

		if (cd > 0) {
			cd -= Time.deltaTime;
		} else {
			// OnStop runs every frame until the subclass removes the power-up, so OnStop must end
			// this power-up; the won-round handler is released first.
			Singleton<GameLogic>.Instance.winGameEvent -= OnWinGame;
			OnStop ();
		}

		ProtectedUpdate ();
	}
		
	public override bool Engage (GameObject go, Vector3 targetPos) {
		base.Engage (go, targetPos);
	
		OnStart ();

		engaged = true;
		cd = duration;

		RaiseEngagedEvent (true);
		Singleton<GameLogic>.Instance.winGameEvent += OnWinGame;
		return true;
	}

	private void OnWinGame () {
		// A won round ends every active timed effect on the next update.
		cd = 0;
	}
}
