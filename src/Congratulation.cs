/*
 * Runs the win sequence when the object starts. It deselects towers and powerups, pauses the music
 * and raises the win event. It disables clicking and shooting on every tower and makes one random
 * tower play Win. GUI parts are then hidden: some are joined into the tween sequence from tower
 * deselection, tower slots are appended one by one, and the rest are hidden at once before the
 * money manager commits.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Congratulation : MonoBehaviour
{
	public float maxWinTowerDelay;
	/// <summary>
	/// Hash of the trigger name Win, passed to the StateMachine's SetTrigger.
	/// </summary>
	private int win_trg = Animator.StringToHash("Win");

	private void Start()
	{
		var sequence = Singleton<GameLogic>.Instance.towerManager.DeselectTowers();

		// DeselectTowers may return no sequence, so an empty one is created and the GUI tweens
		// below always have something to join.
		if (sequence == null)
		{
			sequence = DOTween.Sequence();
		}

		Singleton<GameLogic>.Instance.powerupManager.DeselectPowerups();
		Singleton<GameLogic>.Instance.powerupManager.Selected = null;

		Singleton<GameLogic>.Instance.levelAudioManager.PauseMusic();
		if (Singleton<GameLogic>.Instance.localMoney)
		{
			Singleton<GameLogic>.Instance.localMoney = false;
		}

		Singleton<GameLogic>.Instance.RaiseWinGameEvent();

		//All towers
		var towers = new List<GameObject>();
		towers.AddRange(Helpers.FindGameObjectsWithTag(Tags.Tower));
		foreach (var t in towers)
		{
			TowerStats ts = t.GetComponent<TowerStats>();
			if (ts != null)
			{
				if (ts.clickCollider != null) {
					ts.clickCollider.SetActive(false);
				}

				Collider2D towerCollider2D = t.GetComponentInParent<Collider2D> ();
				if (towerCollider2D != null) {
					towerCollider2D.enabled = false;
				}
					
				var ps = t.GetComponentInChildren<TowerShoot>();
				if (ps != null) ps.enabled = false;
			}
		}

		//Play Win Animation on one of the towers
		if (towers.Count > 0)
		{
			var towerSpecial = towers[UnityEngine.Random.Range(0, towers.Count)].GetComponent<TowerSpecial>();
			
			if (towerSpecial != null)
			{
				var sm = towerSpecial.GetComponent<StateMachine>();

				if (!towerSpecial.SpecialActivated)
				{
					sm.SetTrigger(win_trg);
				}
				else
				{
					// While the special is still running, the Win trigger waits until
					// specialFinishedEvent fires.
					towerSpecial.specialFinishedEvent += caller => sm.SetTrigger(win_trg);
				}
			}
		}

		sequence.Join(Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Coffee.ToString()));
		sequence.Join(Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Delete.ToString()));
		sequence.Join(Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_SA.ToString()));
		sequence.Join(Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Pause.ToString()));

		var towersTransform = Helpers.FindGameObjectWithTag(Tags.UI_Tween_Towers);
		for (int i = 0; i < towersTransform.transform.childCount; ++i)
		{
			Transform towerSlot = towersTransform.transform.GetChild(i);
			// Only slots with positive local x get their own hide callback. Each callback is
			// appended after the previous step, so the slots hide one after another in sibling
			// order.
			if (towerSlot.localPosition.x > 0)
			{
				sequence.AppendCallback(() => Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Towers.ToString(), towerSlot.GetSiblingIndex()));
			}
		}

		sequence.AppendCallback(() => Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Towers.ToString()));
		

		Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Powers.ToString());
		Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Button_Enc.ToString());
		Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Level.ToString());
		// Levels A15 and B15 hide the boss panel, and all other levels hide the progress panel.
		if (Application.loadedLevelName == "A15" || Application.loadedLevelName == "B15")
			Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Boss.ToString());
		else
			Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Progress.ToString());

		Singleton<GameLogic>.Instance.moneyManager.Commit();
	}
}
