/*
 * Lets a tap trigger the tower's special ability after a cooldown. The cooldown counts down only
 * while the tower is not ready and the special is not running. OnSpecialFinished restarts it at
 * full length, so the wait begins only after the special ends. A progress bar's y scale shows the
 * remaining fraction.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CleaningLadyClick : TowerClick {

    public float cooldown;

    public bool availableOnStart = false;

    public Transform progressBar;
    private float cd;
    private bool ready;
    private TowerSpecial ts;

    protected override void Init()
    {
        base.Init();
        if (availableOnStart == true)
        {
            cd = 0.0f;
        }
        else
        {
            cd = cooldown;
        }
        ts = transform.GetComponentInParent<TowerSpecial>();
        ts.specialFinishedEvent += OnSpecialFinished;
    }

    void Update()
    {
        if (paused == true)
        {
            return;
        }
        if (ready == false && ts.SpecialActivated == false)
        {
            if (cd > 0.0f)
            {
                cd -= Time.deltaTime;
            }
            else
            {
                ready = true;
            }
        }
        Vector3 l = progressBar.localScale;
        // A cooldown of 10 with cd 4 gives a bar scale of 0.4. Once ready, cd keeps its last
        // value, which can be just below zero.
        l.y = cd / cooldown;
        progressBar.localScale = l;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
		// The selection is read before the base handler runs. If any powerup is selected, the
		// special is not triggered.
		var selectedPowerup = Singleton<GameLogic>.Instance.powerupManager.Selected;
		base.OnPointerDown(eventData);
        if (ready == false)
        {
            return;
        }
		if (selectedPowerup != null)
		{
			return;
		}
        TowerSpecial ts = GetComponentInParent<TowerSpecial>();
        if (ts != null && ts.SpecialActivated == false)
        {
            ts.Engage();
            ready = false;
        }
    }

    void OnSpecialFinished(UnityEngine.Object caller)
    {
        cd = cooldown;
    }
}
