/*
 * Counts down delay seconds while unpaused, then pauses the game. It clears tower and powerup
 * selection, triggers ZoomIn on the parent's Animator and disables the Canvas raycaster. It also
 * shows a tutorial text from tutorialToken when one is set. A pointer down on it resumes the game
 * and passes the tap on to a touchable projectile or an enemy under its position. It then hides
 * the tutorial, re-enables the raycaster and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PauseObject : Pausable, IPointerDownHandler
{
    public float delay;
    public string tutorialToken;
    public bool showTapToContinue;

    /// <summary>
    /// Seconds left before the pause; Start sets it from delay.
    /// </summary>
    float cd;

    // Use this for initialization
    void Start()
    {
        cd = delay;
    }

    // Update is called once per frame
    void Update()
    {
        if (paused)
        {
            // While paused, including by its own SetPause, the parent's Animator is forced back to
            // speed 1 every frame so the zoom keeps playing over any speed 0 set by pausing.
            transform.parent.GetComponent<Animator>().speed = 1;
            return;
        }

        // With a delay of 0 or less, the pause fires on the first unpaused frame. SetPause reaches
        // this object too, because it is a Pausable, so paused turns true and the pause doesn't
        // repeat.
        if (cd > 0)
        {
            cd -= Time.deltaTime;
        }
        else
        {
            Singleton<GameLogic>.Instance.towerManager.DeselectTowers();
            Singleton<GameLogic>.Instance.powerupManager.DeselectPowerups();
            transform.parent.GetComponent<Animator>().SetTrigger("ZoomIn");
            Singleton<GameLogic>.Instance.pauseManager.SetPause(true);

            GameObject.Find("Canvas").GetComponent<GraphicRaycaster>().enabled = false;
            // The tutorial canvas is shown only for a non-empty token, and the continue prompt
            // only when showTapToContinue is also set.
            if (tutorialToken != string.Empty)
            {
                Singleton<GameLogic>.Instance.waveManager.canvasTutorial.SetActive(true);
                Singleton<GameLogic>.Instance.waveManager.tutorialText.text = Singleton<GameLogic>.Instance.textManager.GetString(tutorialToken);

                if (showTapToContinue)
                    Singleton<GameLogic>.Instance.waveManager.continueObj.SetActive(true);
            }
        }
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        // Resumes first, so the projectile or enemy that gets the tap is no longer paused when it
        // handles it.
        Singleton<GameLogic>.Instance.pauseManager.SetPause(false);
        // A zero-length ray with distance 0 acts as a point test at this position; the mask limits
        // it to layer 15, and the second cast below to layer 16.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.zero, 0f, 1 << 15);
        if (hit.collider != null)
        {
            ProjectileTouchable projectileTouchable = hit.collider.gameObject.GetComponent<ProjectileTouchable>();
            if (projectileTouchable != null)
            {
                // The parent is detached to the scene root before the projectile handles the tap
                // and the zoom-out plays.
                transform.parent.transform.parent = null;
                projectileTouchable.OnPointerDown();
                transform.parent.GetComponent<Animator>().SetTrigger("ZoomOut");
            }
        }

        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, Vector2.zero, 0f, 1 << 16);
        foreach (RaycastHit2D ray in hits)
        {
            // Hits whose collider has no parent transform are skipped; every enemy hit on layer 16
            // gets the tap, not just the first.
            if (ray.collider != null && ray.collider.gameObject.transform.parent != null)
            {
                EnemyClick enemy = ray.collider.GetComponent<EnemyClick>();
                if (enemy != null)
                {
                    Animator animator = transform.parent.GetComponent<Animator>();
                    animator.SetTrigger("ZoomOut");
                    transform.parent.transform.parent = null;
                    enemy.OnPointerDown(eventData);
                }
            }
        }

        if (tutorialToken != string.Empty)
        {
            if (showTapToContinue)
                Singleton<GameLogic>.Instance.waveManager.continueObj.SetActive(false);

            Singleton<GameLogic>.Instance.waveManager.tutorialText.text = string.Empty;
            Singleton<GameLogic>.Instance.waveManager.canvasTutorial.SetActive(false);
        }

        GameObject.Find("Canvas").GetComponent<GraphicRaycaster>().enabled = true;
        // Off at once: Destroy waits for the frame's end, and an Update before it would pause again.
        enabled = false;
        Destroy(this.gameObject);
    }
}
