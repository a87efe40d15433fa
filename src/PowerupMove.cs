/*
 * Moves a living tower to a free tile that the player clicks next. Engage checks the target,
 * subscribes to its death, spawns a marker projectile, takes raycaster priority and waits for the
 * next pointer-down from UIEventManager. OnPointerDown updates the tile bookkeeping at once. A
 * scale tween then shrinks the tower, moves it at the midpoint and grows it back, keeping it
 * invincible meanwhile. A valid click, a missed click and the tower's death all end with the same
 * cleanup, which hands the power-up back to powerupManager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class PowerupMove : Powerup {

	/// <summary>
	/// Seconds for each half of the shrink-and-grow tween; scaleAnimDelay is waited before it
	/// starts.
	/// </summary>
	public float scaleAnimDuration;
	public float scaleAnimDelay;

	public GameObject selectTilePrefab;
	public GameObject onTowerProjectilePrefab;
	public GameObject onTargetProjectilePrefab;
	public GameObject onDestinationProjectilePrefab;

	private GameObject onTowerProjectile;
	private GameObject selectTileInstance;

	/// <summary>
	/// Tile chosen in OnPointerDown; OnStepComplete moves the tower there and then clears it, so
	/// the move happens once.
	/// </summary>
	private TileTaken newTile;
	/// <summary>
	/// Invincibility the tower had before the move, so OnComplete restores it rather than forcing
	/// it off.
	/// </summary>
	private bool isTargetInvincable;

	private void OnPointerDown(object caller, PointerEventData eventData) {
		DisplayInfo (false);

		ISelectable selectable = caller as ISelectable;
		bool validResult = false;

		if (selectable != null) {
			if (selectable.SelectionTarget.tag == Tags.Tile.ToString ()) {
				newTile = selectable.SelectionTarget.GetComponent<TileTaken> ();
				// A taken tile leaves validResult false, but the power-up still ends below; the
				// click is not retried.
				if (!newTile.isTaken) {
					// The old tile is freed and the new one claimed before the tween starts, so
					// the destination already counts as taken while the tower shrinks.
					target.GetComponent<TowerTile> ().currentTile.tower = null;
					target.GetComponent<TowerTile> ().currentTile.isTaken = false;

					target.GetComponent<TowerTile> ().currentTile = newTile;
					newTile.tower = target;
					newTile.isTaken = true;

					Instantiate (onTargetProjectilePrefab, target.transform.position, Quaternion.identity);

					var th = target.GetComponent<TowerHealth> ();
					isTargetInvincable = th.isInvincible;
					th.isInvincible = true;

					TweenTargetScale (target.transform);

					validResult = true;
				}
			}
		}

		// This cleanup runs after every click, valid or not, and matches the steps in
		// OnTargetDeath.
		Destroy (onTowerProjectile);
		Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;

		var raycaster = Camera.main.GetComponent<Custom2DRaycaster> ();
		raycaster.ReturnPriority (this);

		RaiseEngagedEvent (validResult);

		DestroyPowerup ();
	}

	public override bool Engage (GameObject go, Vector3 targetPos) {
		base.Engage (go, targetPos);
				
		bool validEngage = false;
		bool validTarget = target.tag == Tags.Tower.ToString ();
		if (validTarget) {
			var th = target.GetComponent<Health> ();
			validTarget = th.CurrentHealth > 0;
		}

		if (validTarget) {
			var gd = target.GetComponent<GenericDeath> ();
			gd.deathEvent += OnTargetDeath;

			onTowerProjectile = Instantiate (onTowerProjectilePrefab, go.transform.position, Quaternion.identity);

			var raycaster = Camera.main.GetComponent<Custom2DRaycaster> ();

			// TakePriority may return null; then no mask is set. Otherwise the mask is limited to
			// the single bit 1 << 11 while the power-up waits for a click.
			var ptoken = raycaster.TakePriority (this);
			if (ptoken != null)
				ptoken.mask = 1 << 11;

			DisplayInfo (true);

			Singleton<UIEventManager>.Instance.pointerDownEvent += OnPointerDown;

			validEngage = true;

		} else {
			var raycaster = Camera.main.GetComponent<Custom2DRaycaster> ();
			raycaster.ReturnPriority (this);

			DestroyPowerup ();
		}

		return validEngage;
	}

	private Tweener TweenTargetScale (Transform tr) {
		var res = tr.DOScale (0f, scaleAnimDuration);
		res.SetDelay (scaleAnimDelay);
		// Two yoyo loops shrink the tower to zero and grow it back to its scale; OnStepComplete
		// fires at the end of each loop.
		res.SetLoops (2, LoopType.Yoyo);
		res.OnStepComplete (OnStepComplete);
		res.OnComplete (OnComplete);
		return res;

	}

	private void OnComplete () {
		target.GetComponent<TowerHealth> ().isInvincible = isTargetInvincable;
	}

	private void OnStepComplete () {
		// The second step completion finds newTile already null, so the tower moves only once,
		// while its scale is zero.
		if (newTile != null) {
			var zOffset = Singleton<GameLogic>.Instance.towerManager.CalcZOffset(newTile.gameObject);
			var pos = new Vector3 (newTile.transform.position.x, newTile.transform.position.y, zOffset);
			target.transform.position = pos;
			Instantiate (onDestinationProjectilePrefab, pos, Quaternion.identity);

			newTile = null;
		}
	}

	private void OnTargetDeath (object caller) {
		DisplayInfo (false);
		Destroy (onTowerProjectile);
		Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;

		var raycaster = Camera.main.GetComponent<Custom2DRaycaster> ();
		raycaster.ReturnPriority (this);

		DestroyPowerup ();
	}

	private void DisplayInfo (bool value) {
		if (value) {
			if (selectTileInstance == null && selectTilePrefab != null) {
				var canvas = GameObject.FindGameObjectWithTag (Tags.Canvas.ToString ());
				selectTileInstance = Instantiate (selectTilePrefab);
				selectTileInstance.transform.SetParent (canvas.transform, false);
			}
		} else {
			if (selectTileInstance != null) {
				Destroy (selectTileInstance);
			}
		}
	}

	private void DestroyPowerup () {
		if (selectTilePrefab != null) {
			Destroy (selectTileInstance);
		}
		Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup (this);
	}

	/// <summary>
	/// Removes the death handler added in Engage, so a later death does not call back into a
	/// destroyed power-up.
	/// </summary>
	private void OnDestroy () {
		if (target != null) {
			var gd = target.GetComponent<GenericDeath> ();
			if (gd != null) {
				gd.deathEvent -= OnTargetDeath;
			}
		}
	}


}
