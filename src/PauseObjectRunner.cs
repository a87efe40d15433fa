/*
 * Runs a timed tutorial step for picking and using a power. It counts down `delay` seconds of
 * unpaused time, then pauses the game, zooms in its parent's animator and shows the slot hint
 * pointer. It also shows an optional localized tutorial text, and resumes only the powers panel so
 * the player can pick a power. When a power is picked, it blocks Canvas UI taps and shows the
 * "hand" sprite, and for a Statue power it keeps and locks the selection. The next tap on this
 * object unpauses the game, passes the tap to a projectile or enemies under it, restores the UI,
 * unsubscribes and destroys the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class PauseObjectRunner : Pausable, IPointerDownHandler
{
    /// <summary>
    /// Seconds of unpaused time before the step starts; copied into cd by Start.
    /// </summary>
    public float delay;
    public string tutorialToken;
    public bool showTapToContinue;
    /// <summary>
    /// Remaining countdown; it only decreases in frames where this object is not paused.
    /// </summary>
    private float cd;
    bool powerupSelected = false;
    /// <summary>
    /// Makes the start block in Update run once; later frames only go to the paused branch.
    /// </summary>
    bool hintActivated = false;

    /// <summary>
    /// Stays null unless the selected power was a Statue; OnPointerDown uses it to restore the
    /// manager's selection if that selection was cleared.
    /// </summary>
    PowerupDescriptor pd;

    private void Start()
    {
        // Start subscribes to powerupsSelectedEvent, and OnPointerDown unsubscribes before the
        // object is destroyed.
        cd = delay;
        hintActivated = false;
        Singleton<GameLogic>.Instance.powerupManager.powerupsSelectedEvent += OnPowerupSelected;
        // The hand stays hidden until OnPowerupSelected shows it, so it only appears once there is
        // a power to use.
        transform.parent.Find("hand").GetComponent<SpriteRenderer>().enabled = false;
    }

    private void OnPowerupSelected()
    {
        Singleton<GameLogic>.Instance.cameraManager.ActivateSlotHintPointer(false, Tags.UI_Tween_Powers.ToString(), 0);
        // Turning off the Canvas raycaster keeps the next tap from hitting UI, so it reaches this
        // object's collider; OnPointerDown turns it back on.
        GameObject.Find("Canvas").GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = false;
        GetComponent<Collider2D>().enabled = true;
        transform.parent.Find("hand").GetComponent<SpriteRenderer>().enabled = true;
        // A Statue selection is stored and locked; only the enemy branch of OnPointerDown unlocks
        // it.
        if (Singleton<GameLogic>.Instance.powerupManager.Selected.powerupType == PowerupTypes.Statue)
        {
            pd = Singleton<GameLogic>.Instance.powerupManager.Selected;
            Singleton<GameLogic>.Instance.powerupManager.LockSelected(true);
        }
    }

    void Update()
    {
        if (cd > 0f)
        {
            if (!paused)
            {
                cd -= Time.deltaTime;
            }
        }
        else
        {
            if (!hintActivated)
            {
                Singleton<GameLogic>.Instance.cameraManager.ActivateSlotHintPointer(true, Tags.UI_Tween_Powers.ToString(), 0);
                hintActivated = true;
                transform.parent.GetComponent<Animator>().SetTrigger("ZoomIn");
                // The whole game is paused first, then only the first child of the UI_Tween_Powers
                // object is resumed, so the power buttons keep working while everything else is
                // frozen.
                Singleton<GameLogic>.Instance.pauseManager.SetPause(true);
                Helpers.FindGameObjectWithTag(Tags.UI_Tween_Powers).transform.GetChild(0).GetComponent<Pausable>().Resume();
                                
                // An empty token skips the tutorial canvas; OnPointerDown makes the same check
                // before hiding it.
                if (tutorialToken != string.Empty)
                {                    
                    Singleton<GameLogic>.Instance.waveManager.canvasTutorial.SetActive(true);
                    Singleton<GameLogic>.Instance.waveManager.tutorialText.text = Singleton<GameLogic>.Instance.textManager.GetString(tutorialToken);
                    if (showTapToContinue)
                    {
                        Singleton<GameLogic>.Instance.waveManager.continueObj.SetActive(true);
                    }
                }
            }
            else if (paused)
            {
                // While the game is paused, the parent's animator speed is set back to 1 every
                // frame so its zoom keeps playing.
                transform.parent.GetComponent<Animator>().speed = 1f;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Singleton<GameLogic>.Instance.powerupManager.Selected == null)
        {
            // Puts back the stored Statue descriptor if nothing is selected; for other powers pd
            // is null.
            Singleton<GameLogic>.Instance.powerupManager.Selected = pd;
        }
        // The game is unpaused before the tap is passed on, so the hit projectile or enemy reacts
        // to it.
        Singleton<GameLogic>.Instance.pauseManager.SetPause(false);

        // A zero direction and zero distance make this a point test at this object's position,
        // limited to layer 15 by the mask 1<<15.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.zero, 0f,1<<15);
        if (hit.collider != null)
        {
            ProjectileTouchable pt = hit.collider.gameObject.GetComponent<ProjectileTouchable>();
            if (pt != null)
            {
                transform.parent.transform.parent = null;
                pt.OnPointerDown();
                transform.parent.GetComponent<Animator>().SetTrigger("ZoomOut");
            }
        }
        // Every layer 16 collider at the point is checked, and each one that has a parent and an
        // EnemyClick gets the tap after the selection lock is released.
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, Vector2.zero, 0f, 1 << 16);
        foreach (RaycastHit2D r in hits)
        {
            if (r.collider != null && r.collider.gameObject.transform.parent != null)
            {
                EnemyClick et = r.collider.GetComponent<EnemyClick>();
                if (et != null)
                {
                    transform.parent.GetComponent<Animator>().SetTrigger("ZoomOut");
                    transform.parent.transform.parent = null;

                    Singleton<GameLogic>.Instance.powerupManager.LockSelected(false);
                    et.OnPointerDown(eventData);
                }
            }
        }
        if (tutorialToken != string.Empty)
        {
            if (showTapToContinue)
            {
                Singleton<GameLogic>.Instance.waveManager.continueObj.SetActive(false);
            }
            Singleton<GameLogic>.Instance.waveManager.tutorialText.text = string.Empty;
            Singleton<GameLogic>.Instance.waveManager.canvasTutorial.SetActive(false);            
        }
        // Undoes the raycaster change from OnPowerupSelected, and removes the handler so the event
        // no longer points at the destroyed object.
        GameObject.Find("Canvas").GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = true;
        Singleton<GameLogic>.Instance.powerupManager.powerupsSelectedEvent -= OnPowerupSelected;
        Destroy(gameObject);
    }
}
