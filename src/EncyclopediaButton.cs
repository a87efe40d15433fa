/*
 * Opens the encyclopedia when pressed: it pauses the game, hides every HUD part that is showing
 * while noting each one in the EncyclopediaGroup so EncyclopediaResumeButton can bring it back,
 * flies the encyclopedia panel in and, once it lands, opens the default tape. The panel is
 * instantiated on first use and reused while it still exists. The deselection sequence returned by
 * the tower manager is extended with the hiding tween of one tower slot, so that slot slides out
 * after the deselection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EncyclopediaButton : MonoBehaviour, IPointerDownHandler
{
    public GameObject encyclopediaPrefab;
    private GameObject encyclopediaInstance;

	public void OnPointerDown(PointerEventData eventData)
	{
		
        Sequence s = Singleton<GameLogic>.Instance.towerManager.DeselectTowers();
        Singleton<GameLogic>.Instance.powerupManager.DeselectPowerups();

        // Unity's == reports a destroyed object as null, so a fresh copy is made after the
        // previous one was destroyed; SetAsFirstSibling draws it behind the other children of
        // Canvas_Encyclopedia.
        if (encyclopediaInstance == null)
        {
            encyclopediaInstance = Instantiate(encyclopediaPrefab);
            Transform canvasEncyclopedia = transform.parent.parent.Find("Canvas_Encyclopedia");
            encyclopediaInstance.transform.SetParent(canvasEncyclopedia, false);
            encyclopediaInstance.transform.SetAsFirstSibling();
        }

        // In level A08 the hint glow and pointer on the encyclopedia button are switched off and
        // the tutorial text is cleared and hidden.
        if(Application.loadedLevelName == "A08")
        {
            Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintGlow( false, Tags.UI_Tween_Button_Enc.ToString(),0);
            Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintPointer(false, Tags.UI_Tween_Button_Enc.ToString(),1);
            Singleton<GameLogic>.Instance.waveManager.tutorialText.text = string.Empty;
            Singleton<GameLogic>.Instance.waveManager.canvasTutorial.SetActive(false);
        }

        Singleton<GameLogic>.Instance.pauseManager.TogglePause();
        GameObject uiEncyclopedia = GameObject.FindGameObjectWithTag(Tags.UI_Tween_Enc.ToString());
        Transform uiTransform = uiEncyclopedia.transform.parent.GetChild(1);
        // The panel slides to the anchored position of its parent's second child over one second;
        // SetDefaultTape runs when it arrives.
        Tween t1 = uiEncyclopedia.GetComponent<RectTransform>().DOAnchorPos(uiTransform.GetComponent<RectTransform>().anchoredPosition, 1f).OnComplete(SetDefaultTape);
        uiEncyclopedia.GetComponent<AudioSource>().PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.windowFlyIn); 
        EncyclopediaGroup eg = encyclopediaInstance.GetComponent<EncyclopediaGroup>();

        eg.ToggleCanvasTutorial(false);
        eg.LockRaycaster();

        List<Tags> tlist = new List<Tags>();

        tlist.Add(Tags.UI_Tween_Coffee);
        tlist.Add(Singleton<GameLogic>.Instance.localMoney ? Tags.UI_Tween_Coins : Tags.UI_Tween_Cash);
        tlist.Add(Tags.UI_Tween_Delete);
        tlist.Add(Tags.UI_Tween_SA);
        tlist.Add(Tags.UI_Tween_Progress);
        tlist.Add(Tags.UI_Tween_SS);
        tlist.Add(Tags.UI_Tween_SS_Continue);
        tlist.Add(Tags.UI_Tween_Button_Enc);
        tlist.Add(Tags.UI_Tween_Powers);
        tlist.Add(Tags.UI_Tween_Pause);

        // The lists are cleared before refilling so that a reopened panel does not restore parts
        // recorded at an earlier opening.
        eg.activateGUIParts.Clear();
        eg.activateTowerSlots.Clear();

        bool towerSlotSet = false;
        // Only the first of slots 0 to 4 found active is recorded and hidden, and the loop stops
        // there. When the whole tower bar is also active, it is hidden and recorded after that
        // slot's tween completes.
        for(int i = 0; i < 5; i++)
        {
            if(Singleton<GameLogic>.Instance.cameraManager.IsActiveGUIPart(Tags.UI_Tween_Towers, i))
            {
                eg.activateTowerSlots.Add(i);
                Tween t = Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Towers, i);
                if(Singleton<GameLogic>.Instance.cameraManager.IsActiveGUIPart(Tags.UI_Tween_Towers))
                {
                    t.OnComplete(() =>
                        {
                            eg.activateGUIParts.Add(Tags.UI_Tween_Towers);
                            Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Towers);
                        }
                    );
                }
                s.Append(t);
                towerSlotSet = true;
                break;
            }
        }

        // With no active slot the tower bar is hidden at once.
        if(!towerSlotSet && Singleton<GameLogic>.Instance.cameraManager.IsActiveGUIPart(Tags.UI_Tween_Towers))
        {
            eg.activateGUIParts.Add(Tags.UI_Tween_Towers);
            Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Towers);
        }
        

        // Each listed part that is showing is hidden and recorded; parts already hidden are left
        // out so the resume button does not show them.
        foreach(Tags t in tlist)
        {
            if(Singleton<GameLogic>.Instance.cameraManager.IsActiveGUIPart(t))
            {
                eg.activateGUIParts.Add(t);
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, t);
            }
        }


        // delete current encyclopedia objects
        GameObject avatarCamera = GameObject.Find("AvatarCamera");

        Singleton<GameLogic>.Instance.cameraManager.EnableAvatarCamera(true);
        // With the selection screen up, its current avatar is destroyed and the selectors are
        // locked; otherwise the black screen fades in.
        if (Singleton<GameLogic>.Instance.cameraManager.selectionScreenActivated)
        {
            if(avatarCamera != null && avatarCamera.transform.childCount > 0)
            {
                Destroy(avatarCamera.transform.GetChild(0).transform.gameObject);
            }
            Singleton<GameLogic>.Instance.cameraManager.LockSelectors(true);
        }
        else
        {
            GameObject.Find("Canvas_Black_Screen").GetComponent<CanvasBlackScreen>().FadeIn();
        }
        
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            children.Add(transform.GetChild(i));
        }
        foreach (Transform child in children)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Runs when the fly-in tween completes. Setting firstOpened makes the next HidePaper call skip
    /// its paper-out sound; the Towers tape is then opened with the Workers pressed-state button.
    /// </summary>
    public void SetDefaultTape()
    {
        GameObject tape = GameObject.Find("Tape_Towers");
        GameObject button = GameObject.Find("Button_Workers_Pressed");
        EncyclopediaGroup eg = encyclopediaInstance.GetComponent<EncyclopediaGroup>();
        eg.firstOpened = true;
        eg.ChangeTape(tape, button);
    }
}
