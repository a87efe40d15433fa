/*
 * Closes the pause window when its resume button is pressed. It plays the click and fly-out
 * sounds, fades the black screen and tweens the small pause panel out. Only when that tween
 * completes does it destroy the window's root (three parents up) and toggle the pause off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PauseResumeButton : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        GetComponent<ButtonAudio>().PlaySoundObject();
        GetComponent<AudioSource>().PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.windowFlyOut);
        transform.parent.parent.parent.GetComponentInChildren<CanvasBlackScreen>().FadeOut();
        DG.Tweening.Tweener t = Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Pause_Small.ToString());
        // Toggling pause waits for the tween to finish, so the game stays paused while the window
        // animates out.
        t.OnComplete(() =>
        {
            Destroy(transform.parent.parent.parent.gameObject);
            Singleton<GameLogic>.Instance.pauseManager.TogglePause();
        });
    }
}
