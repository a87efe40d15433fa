/*
 * Opens and closes the pause menu on pointer down. Opening creates the menu under this button's
 * canvas, pauses the game and slides the small window to a marker. Closing fades out and runs the
 * camera manager's GUI tween; when that tween completes, the menu is destroyed and pause is
 * toggled off. A DOTween sequence clears toggleInProgress after whatever animation was appended to
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PauseButton : MonoBehaviour, IPointerDownHandler
{
    public GameObject pauseMenuPrefab;
    GameObject pauseMenuInstance;
    bool toggleInProgress;

    public void OnPointerDown(PointerEventData eventData)
    {
        Toggle();
    }

    void Toggle()
    {
        // A press while the menu opens or closes is ignored, so one animation ends before the next.
        if (toggleInProgress)
            return;
        toggleInProgress = true;

        Sequence animationSequence = DOTween.Sequence();
        GetComponent<ButtonAudio>().PlaySoundObject();
        GetComponent<AudioSource>().PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.windowFlyIn);

        // Tower and powerup selection is cleared on both open and close.
        Singleton<GameLogic>.Instance.towerManager.SelectedDescriptor = null;
        Singleton<GameLogic>.Instance.powerupManager.Selected = null;

        // The direction follows pauseManager's state, not this button's. If the game is paused
        // with no menu from this button, neither branch runs and the sequence only clears the
        // flag.
        if (!Singleton<GameLogic>.Instance.pauseManager.IsPaused)
        {
            pauseMenuInstance = Instantiate(pauseMenuPrefab);
            Singleton<GameLogic>.Instance.pauseManager.SetPause(true);
            pauseMenuInstance.GetComponentInChildren<CanvasBlackScreen>().FadeIn();

            pauseMenuInstance.transform.SetParent(GetComponentInParent<Canvas>().transform, false);

            GameObject windowGoSmall = (Helpers.FindChildWithTag(pauseMenuInstance.transform, Tags.UI_Tween_Pause_Small.ToString())).gameObject;
            // The target is the third child of the small window's parent; the window moves to its
            // anchored position over one second.
            Transform targetMarker = windowGoSmall.transform.parent.GetChild(2);

            animationSequence.Append(windowGoSmall.GetComponent<RectTransform>().DOAnchorPos(targetMarker.GetComponent<RectTransform>().anchoredPosition, 1, false));
        }
        else if(pauseMenuInstance != null)
        {
            pauseMenuInstance.GetComponentInChildren<CanvasBlackScreen>().FadeOut();

            Tweener t = Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Pause_Small.ToString());
            t.OnComplete(() =>
            {
                Destroy(pauseMenuInstance);
                // TogglePause, not SetPause(false): it unpauses only if still paused when the
                // tween completes.
                Singleton<GameLogic>.Instance.pauseManager.TogglePause();
            });

            animationSequence.Append(t);
        }
        animationSequence.AppendCallback(() => { toggleInProgress = false; });
    }

    void Update()
    {
        if (toggleInProgress)
            return;
    }
}
