/*
 * Shows the game-over screen once per level. Loose spawns the lose label on the Canvas, disables
 * every Button, and hides the in-game GUI parts. After two seconds it dims the black screen, shows
 * the end-tap panel, and waits for a pointer press that reloads the current scene. The gameLost
 * flag, cleared by OnInitLevel, keeps repeated Loose calls from stacking labels and event
 * subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using DG.Tweening;

public class LooseGame : MonoBehaviour, ILevelManager {

    private bool gameLost = false;

    public void OnInitLevel(int level)
    {
        gameLost = false;
    }

    public void OnStartLevel()
    {
        this.enabled = false;
    }

    public void Loose()
    {
        // A second call before the next OnInitLevel returns here, so only one label and one
        // pointer subscription exist.
        if (gameLost) return;
        gameLost = true;

        GameObject endGame = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.looseLabel);
        endGame.transform.SetParent(GameObject.Find("Canvas").transform, false);
        this.enabled = true;

        // FindObjectsOfType returns only active objects, so buttons on inactive objects keep their
        // interactable state.
        Button[] buttons = GameObject.FindObjectsOfType<Button>();
        foreach(Button b in buttons)
        {
            b.interactable = false;
        }

        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Coffee.ToString());
        // Chosen by the localMoney flag: when it is true UI_Tween_Money_Local is hidden, otherwise
        // UI_Tween_Money.
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, (Singleton<GameLogic>.Instance.localMoney ? Tags.UI_Tween_Money_Local : Tags.UI_Tween_Money));
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Delete.ToString());
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_SA.ToString());	
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Button_Enc.ToString());
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Towers.ToString());
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Powers.ToString());
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Progress.ToString());
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Tasks_Icon.ToString());
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Tasks_Start.ToString());
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Boss.ToString());
        Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Pause.ToString());

        Sequence s = DOTween.Sequence();
        // The two-second interval lets the lose label show on its own before the dimming and the
        // tap prompt.
        s.AppendInterval(2);
        s.AppendCallback(
            ()=>{
                Debug.Log("sdasd");
                GameObject.Find("Canvas_Black_Screen").GetComponent<Image>().DOFade(0.5f, 1);
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_EndTap.ToString());
                // Subscribing only inside the delayed callback means a press during the first two
                // seconds does not restart the level.
                Singleton<UIEventManager>.Instance.pointerDownEvent += OnPointerDown;
            }
            );
    }

    private void OnPointerDown(object caller, PointerEventData data)
    {
        this.enabled = false;
        // Unsubscribes before reloading so a later press does not call this handler again.
        Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;
        // Reloading the current scene index restarts the level from scratch.
        Application.LoadLevel(Application.loadedLevel);
    }
}
