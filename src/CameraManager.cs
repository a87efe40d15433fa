/*
 * Sets up the main camera each time a level loads and runs the intro sequence that leads into
 * play. OnInitLevel fits the orthographic size and position to a "MinViewport" collider. It then
 * zooms in, either directly or after a dialogue, and calls OnCompleteInit, which either shows the
 * selection screen or calls OnCameraStartZoom. OnCameraStartZoom zooms back to the fitted size and
 * ends in OnCameraEndZoom, which starts the level; OnStartLevel then slides in the HUD. HUD panels
 * move by a sibling layout: each tagged panel is followed by a sibling holding its on-screen
 * position and then one holding its off-screen position.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using System;

public class CameraManager : MonoBehaviour,ILevelManager
{
    private Text noHipsterText;
    private Text noHipsterText_X;
    private Text noDeathText;
    private Text noDeathText_X;
    private Text allBalloonsText;
    private Text allBalloonsText_X;

    private Text prizeTypeText;
    private Text prizeNameText;
    private Text prizeDescText;
    private Image photo1sprite;
    private Image photo2sprite;
    private Image photo3sprite;
    private GameObject towerPrize;
    private GameObject powerPrize;
    private GameObject saPrize;
    private GameObject upgradePrize;

    /// <summary>
    /// Reset to false by OnInitLevel and set to true by OnStartLevel, so it tells whether
    /// OnStartLevel has run since the last level load.
    /// </summary>
    [HideInInspector]
    public bool levelWasStartedOnIphoneX = false;
    /// <summary>
    /// True from the moment OnCompleteInit shows the selection screen until OnCameraStartZoom hides
    /// it.
    /// </summary>
    [HideInInspector]
    public bool selectionScreenActivated = false;
    

    /// <summary>
    /// Remembers the camera position at call time, starts the dialogue at its own stageIndex, and
    /// adds a handler for the end of the dialogue. That handler zooms to 1.05 × currentSize, moves
    /// the camera back to the remembered position, and removes the touch catcher. OnCompleteInit
    /// runs only when the size tween completes, so with no finished dialogue the intro never
    /// continues. Each call adds one more handler with +=.
    /// </summary>
    private static void RunDialogManager(GameObject goDialogueManager, float currentSize,
        System.Action OnCompleteInit)
    {
            Vector3 newPos = Camera.main.transform.position;

            goDialogueManager.GetComponent<DialogueManager>()
                .ActivateStage(goDialogueManager.GetComponent<DialogueManager>().stageIndex);
            goDialogueManager.GetComponent<DialogueManager>().onDialogFinished +=
                delegate()
                {
                    // With currentSize 5 this tweens to 5.25 over 1.5 s. In the general path the
                    // camera was first set to 1.1 × 5 = 5.5, so this is a zoom in. In the _OUTRO
                    // path no 1.1 step came first, so it zooms out.
                    Camera.main.DOOrthoSize(currentSize * 1.05f, 1.5f).OnComplete(() => {OnCompleteInit();});
                    Camera.main.transform.DOMove(newPos, 1.5f);

                    GameObject goTouchCatcher = GameObject.Find("Canvas_Dialogue_Touch");
                    if (goTouchCatcher != null)
                        Destroy(goTouchCatcher);
                };
    }

    //Shows a black sceen after loading until the map was completly loaded.
    //(Called every time after a "Application.LoadLevel ('xx')
    public void OnInitLevel(int levelIndex)
    {
        // Cleared here so OnStartLevel can mark the new level as started.
        levelWasStartedOnIphoneX = false;
        // When the flag is set, the fade-out prefab is spawned. When it is clear, the panel is
        // skipped for this load only and the flag is set again for the next load.
        if (Singleton<GameLogic>.Instance.showLoadingPanel)
        {
            Instantiate<GameObject>(Singleton<GameLogic>.Instance.GlobalDescriptor.fadeOutPrefab);
        }
        else
            Singleton<GameLogic>.Instance.showLoadingPanel = true;

        // Without this object, the camera keeps the size and position set in the scene and goes
        // straight to the general zoom below.
        GameObject goViewportMin = GameObject.Find("MinViewport");
        //change camera orthoSize if level is layed out differently on ipad and android
        if (goViewportMin != null)
        {
            BoxCollider2D collider_viewport = goViewportMin.GetComponent<BoxCollider2D>();

            float boundxmax = collider_viewport.bounds.max.x;
            float boundxmin = collider_viewport.bounds.min.x;
            float boundymin = collider_viewport.bounds.min.y;

            float sizex = collider_viewport.bounds.size.x;
            float sizey = collider_viewport.bounds.size.y;

            // Orthographic size is half the view height and half the width is size × aspect, so
            // this fits the view width to the collider. For example, width 20 at aspect 16/9 gives
            // 5.625, a view height of 11.25.
            Camera.main.orthographicSize = .5f* sizex / Camera.main.aspect;

            // On narrow screens a width fit can leave the view shorter than the collider, so the
            // height is fitted instead. Width 20 at aspect 4/3 gives 7.5, a height of 15; if the
            // collider is 16 high, the size becomes 8.
            if (2f * Camera.main.orthographicSize < sizey)
            {
                //corrects faulty selection of background image if aspect ratio below 4/3
                Camera.main.orthographicSize = .5f * sizey;
            }

            Vector3 cameraPos = Camera.main.transform.position;
            Scene scene = SceneManager.GetActiveScene();
            // Puts the view's right edge on the collider's right edge and its bottom edge on the
            // collider's bottom, since half the view width is aspect × size.
            cameraPos.x = boundxmax - Camera.main.aspect * Camera.main.orthographicSize;
            cameraPos.y = boundymin + Camera.main.orthographicSize;
            Camera.main.transform.position = cameraPos;
            // Both named cases return, so they skip the general 1.1 zoom below; any other scene
            // falls through to it.
            switch (scene.name)
            {
                case "_MAP":
                    //last level map must be on the right side of the viewport, not middle
                    cameraPos.x = boundxmin + Camera.main.aspect * Camera.main.orthographicSize;
                    cameraPos.y = boundymin + Camera.main.orthographicSize;
                    Camera.main.transform.position = cameraPos;
                    // The avatar camera is set 5% larger than the main camera. The map path starts
                    // no zoom tween, so OnCompleteInit is not called from here.
                    GameObject goAvatarCamera = GameObject.Find("AvatarCamera");
                    if (goAvatarCamera != null)
                        goAvatarCamera.GetComponent<Camera>().orthographicSize = Camera.main.orthographicSize * 1.05f;
                    return;
                case "_OUTRO":
                    // The dialogue starts from the fitted size with no 1.1 pre-zoom. If no
                    // DialogueManager exists, nothing else runs and OnCompleteInit is not reached.
                    GameObject goDialogueManager = GameObject.Find("DialogueManager");
                    if (goDialogueManager != null)
                    {
                        RunDialogManager(goDialogueManager, Camera.main.orthographicSize, OnCompleteInit);
                    }
                    return;
            }
        }

        //general camera zoom by 1.1
        float defaultOrthoSize = Camera.main.orthographicSize;
        // The intro starts 10% zoomed out and tweens in to 1.05 × the default size.
        // OnCameraStartZoom later divides by 1.05 to return to the default size.
        Camera.main.orthographicSize = defaultOrthoSize * 1.1f;
        // The avatar camera goes straight to the 1.05 end size without tweening.
        GameObject goAvatarCam = GameObject.Find("AvatarCamera");
        if (goAvatarCam != null)
            goAvatarCam.GetComponent<Camera>().orthographicSize = defaultOrthoSize * 1.05f;
        // Only a Title CameraSettings sets its own size; any other scene zooms to 1.05 like a scene
        // without one.
        float targetZoomSize = defaultOrthoSize * 1.05f;
        GameObject goDialogueMgr = GameObject.Find("DialogueManager");
        if (goDialogueMgr != null)
        {
            // Passing the default size makes the zoom after the dialogue end at 1.05 × default,
            // the same as the path without dialogue.
            RunDialogManager(goDialogueMgr, defaultOrthoSize, OnCompleteInit);
        }
        else
        {
            CameraSettings camSettings = FindObjectOfType<CameraSettings>();
            if (camSettings != null)
            {
                SceneType sceneType = camSettings.sceneType;
                // Only Title uses the scene's cameraZoomSize, and as an absolute size, not a
                // factor. OnCameraStartZoom will still divide it by 1.05.
                switch (sceneType)
                {
                    case SceneType.Title:
                        targetZoomSize = camSettings.cameraZoomSize;
                        break;
                }
            }
            else
            {
                targetZoomSize = defaultOrthoSize * 1.05f;
            }

            // Takes 1.5 s, then OnCompleteInit continues the sequence.
            Camera.main.DOOrthoSize(targetZoomSize, 1.5f).OnComplete(OnCompleteInit);
        }
    }

    public void OnCompleteInit()
    {
        // The end-tap label must exist; without it this method returns before any GUI appears, and
        // the level never starts through this path.
        GameObject goFade = GameObject.FindGameObjectWithTag(Tags.UI_Tween_EndTap.ToString());
        if (goFade == null)
            return;

        // Fills the end-tap label with the localized "end_tap" string.
        goFade.GetComponent<Text>().text = Singleton<GameLogic>.Instance.textManager.GetString("end_tap");
        // Slides the pause and level panels to their on-screen positions.
        ActivateGUIPart(true, Tags.UI_Tween_Pause.ToString());
        ActivateGUIPart(true, Tags.UI_Tween_Level.ToString());

        //deactivate hints
        ActivateButtonHintGlow(false, Tags.UI_Tween_Delete.ToString(), 1);
        ActivateSAandPowerSlotsHintAll(false);

        // The encyclopedia button appears only when the profile holds that upgrade.
        if (Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Encyclopedia))
            ActivateGUIPart(true, Tags.UI_Tween_Button_Enc.ToString());
        // When towers are overridden, OnStartLevel shows this panel instead, so only one of the
        // two places shows it.
        if(!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overrideTowers)
            ActivateGUIPart(true, Tags.UI_Tween_Towers.ToString());

        PowerupManager powerUpManager = Singleton<GameLogic>.Instance.powerupManager;
        // Shown now only when there are more unlocked powers than slots. OnStartLevel covers the
        // opposite case, unless the level hides power slots.
        if (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridePowerups &&
            powerUpManager.unlockedPowers.Count > powerUpManager.GetMaxSlots())
            ActivateGUIPart(true, Tags.UI_Tween_Powers.ToString());

        TowerManager towerManager = Singleton<GameLogic>.Instance.towerManager;
        //show towerselection if necessary
        if ((!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overrideTowers &&
             towerManager.GetMaxSlots() < towerManager.unlockedTowers.Count)
            || (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridePowerups &&
                powerUpManager.GetMaxSlots() < powerUpManager.unlockedPowers.Count)
            || Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Binoculars))
        {
            selectionScreenActivated = true;
            ActivateGUIPart(true, Tags.UI_Tween_SS_Continue.ToString());

            // "Canvas_Black_Screen" must exist, since its component is used without a null check.
            GameObject.Find("Canvas_Black_Screen").GetComponent<CanvasBlackScreen>().FadeIn();

            // The selection window slides in only when there is a real choice, so a
            // binoculars-only case skips it.
            if ((!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overrideTowers &&
                 towerManager.GetMaxSlots() < towerManager.unlockedTowers.Count)
                || (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridePowerups &&
                    powerUpManager.GetMaxSlots() < powerUpManager.unlockedPowers.Count))
            {
                GameObject ssobj = GameObject.FindWithTag(Tags.UI_Tween_SS.ToString());
                ssobj.GetComponent<AudioSource>().PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.windowFlyIn);
                // The window's parent holds the on-screen position at child 1; OnCameraStartZoom
                // uses child 2 as the off-screen position.
                Transform target = ssobj.transform.parent.GetChild(1);
                Tweener tw = ssobj.GetComponent<RectTransform>().DOAnchorPos(target.GetComponent<RectTransform>().anchoredPosition, 1f);
                // The selectors become usable, and the selection screen is told, only after the 1
                // s slide ends.
                tw.OnComplete(() =>
                {
                    LockSelectors(false);
                    ssobj.GetComponentInChildren<SelectionScreen>().OnTweenCompleted();
                });

            }
            //if we have to show the SS but the user can already select all towers, call the button right away.
            if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overrideTowers ||
                towerManager.GetMaxSlots() >= towerManager.unlockedTowers.Count)
            {
                if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridePowerups ||
                    powerUpManager.GetMaxSlots() >= powerUpManager.unlockedPowers.Count)
                {
                    GameObject scObj = GameObject.FindGameObjectWithTag(Tags.UI_Tween_SS_Continue.ToString());
                    if (scObj != null)
                        scObj.GetComponent<SelectScreenContinue>().ForceActivate();
                }
            }
            // The binoculars hint appears only in A12 and only if the "_shown" key is still false.
            // This code reads that key but does not set it.
            if (Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Binoculars))
            {
                ActivateGUIPart(true, Tags.UI_Tween_Binoculars.ToString());
                if (Application.loadedLevelName == "A12")
                {
                    //Does the player have the binoculars?Is the instructional hint true?
                    bool hintWasShown =
                        Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Binoculars + "_shown");
                    //If the hint wasn't shown yet -> show
                    if (!hintWasShown)
                    {
                        ActivateButtonHintGlow(true, Tags.UI_Tween_Binoculars.ToString(), 0);
                        ActivateButtonHintPointer(true, Tags.UI_Tween_Binoculars.ToString(), 1);
                        Singleton<GameLogic>.Instance.waveManager.tutorialText.text =
                            Singleton<GameLogic>.Instance.textManager.GetString("tut_a12_1");
                        Singleton<GameLogic>.Instance.waveManager.canvasTutorial.SetActive(true);
                    }
                    //If it was shown, destroy the (hidden) plane.
                    else
                    {
                        GameObject goCanvasBin = GameObject.Find("Canvas_Tutorial_Binoculars");
                        if (goCanvasBin != null)
                            Destroy(goCanvasBin);
                    }
                }
                else
                {
                    //destroy if we're not on a12
                    GameObject goCanvasBin = GameObject.Find("Canvas_Tutorial_Binoculars");
                    if (goCanvasBin != null)
                        Destroy(goCanvasBin);
                }
            }
        
        }
        else
        {
            // No selection is needed, so the zoom back and the level start follow at once.
            OnCameraStartZoom();
        }

        //deactivate hints
        ActivateButtonHintGlow(false, Tags.UI_Tween_Delete.ToString(), 1);
        ActivateSAandPowerSlotsHintAll(false);
        //FIND AND DESTROY BOSS CASH OBJ
        if (Application.loadedLevelName != "A15" && Application.loadedLevelName != "B15")
        {
            GameObject boss = GameObject.FindWithTag(Tags.UI_Tween_Boss.ToString());
            Destroy(boss);
        }
        else
        {
            GameObject progress = GameObject.FindWithTag(Tags.UI_Tween_Progress.ToString());
            Destroy(progress);
        }
        // Takes the two characters after the first, so "A10" gives "10" and "B05" gives "05".
        // Scene names shorter than three characters make Substring throw.
        string levelNumber = Application.loadedLevelName.Substring(1, 2);
        // In levels 05 and 10 of either letter, the player gets 1000 coffee and the tower panel is
        // disabled: its texts are hidden, its buttons made inactive, and every TowerButton locked.
        if (levelNumber == "10" || levelNumber == "05")
        {
            Singleton<GameLogic>.Instance.coffeManager.IncreaseCoffee(1000);
            GameObject towers = GameObject.FindWithTag(Tags.UI_Tween_Towers.ToString());
            Text[] components = towers.GetComponentsInChildren<Text>();

            foreach (Text t in components)
            {
                t.enabled = false;
            }

            Button[] buttons = towers.GetComponentsInChildren<Button>();
            foreach (Button b in buttons)
            {
                b.interactable = false;
            }

            TowerButton[] towerButtons = towers.GetComponentsInChildren<TowerButton>();
            foreach (TowerButton towerButton in towerButtons)
            {
                towerButton.locked = true;
            }
        }
    }

    //zoom is half of camera movement for endeffect distortion
    public void OnCameraStartZoom()
    {
        // Undoes the 1.05 zoom in, for example 5.25 / 1.05 = 5. The tween takes 1 s, then
        // OnCameraEndZoom starts the level.
        float targetSize = Camera.main.orthographicSize/1.05f; //this counter calcs the original zoom size of the camera (after tween end!)
        Camera.main.DOOrthoSize(targetSize, 1f).OnComplete(OnCameraEndZoom);

        // This condition is broader than the one that shows the selection screen: it holds
        // whenever towers or powers are not overridden, even if no choice was needed.
        if (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overrideTowers ||
            !Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridePowerups ||
            Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Binoculars))
        {
            selectionScreenActivated = false;
            // Locks every tower selector for play; an activating ActivateGUIPart unlocks them
            // again when its tween ends.
            LockSelectors(true);

            if ((!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overrideTowers ||
                 !Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridePowerups))
            {
                var selectionScreen = GameObject.FindWithTag(Tags.UI_Tween_SS.ToString());
                // Child 2 of the window's parent is its off-screen position.
                Transform target = selectionScreen.transform.parent.GetChild(2);

                selectionScreen.GetComponent<RectTransform>().DOAnchorPos(target.GetComponent<RectTransform>().anchoredPosition, 1f);
            }
            ActivateGUIPart(false, Tags.UI_Tween_SS_Continue.ToString());

            GameObject.Find("Canvas_Black_Screen").GetComponent<CanvasBlackScreen>().FadeOut();

            if (Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Binoculars))
            {
                ActivateGUIPart(false, Tags.UI_Tween_Binoculars.ToString());
                //Hinweistext beim ersten binokular in a12 aus.
                bool hintWasShown =
                    Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Binoculars + "_shown");
                // The hint is switched off only while the "_shown" key is still false, the same
                // case in which it was switched on.
                if (!hintWasShown)
                {
                    ActivateButtonHintGlow(false, Tags.UI_Tween_Binoculars.ToString(), 0);
                    ActivateButtonHintPointer(false, Tags.UI_Tween_Binoculars.ToString(), 1);
                }
            }
        }
    }

    //because tutorial may occur AFTER the animation we started the level at the end of the animation here
    //instead of OnStartZoom
    public void OnCameraEndZoom()
    {
        // Also called from CameraOnStartState when its animator state exits.
        Singleton<GameLogic>.Instance.StartLevel();
    }



    //When the level was started this is called by the tutorial/dialouge manager
    public void OnStartLevel()
    {
        // Marks that the level has started since the last OnInitLevel.
        levelWasStartedOnIphoneX = true;
        // This shows the tower panel in the overridden case, the opposite of OnCompleteInit,
        // unless the level's GUIExceptions hide the slots.
        if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overrideTowers &&
            !Singleton<GameLogic>.Instance.CurrentLevelDescriptor.GUIExceptions.noTowerSlots)
            ActivateGUIPart(true, Tags.UI_Tween_Towers.ToString());

        PowerupManager powerUpManager = Singleton<GameLogic>.Instance.powerupManager;
        // Opposite of the power panel condition in OnCompleteInit: shown here when no power choice
        // was needed, unless the level hides power slots.
        if ((Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridePowerups ||
             powerUpManager.unlockedPowers.Count <= powerUpManager.GetMaxSlots()) &&
            !Singleton<GameLogic>.Instance.CurrentLevelDescriptor.GUIExceptions.noPowerSlots)
            ActivateGUIPart(true, Tags.UI_Tween_Powers.ToString());

        if (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.GUIExceptions.noCoffeeCounter)
            ActivateGUIPart(true, Tags.UI_Tween_Coffee.ToString());
        // Levels with localMoney slide in the local cash counter instead of the global one.
        if (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.GUIExceptions.noCashCounter)
            ActivateGUIPart(true,
                Singleton<GameLogic>.Instance.CurrentLevelDescriptor.localMoney
                    ? Tags.UI_Tween_Cash_Local
                    : Tags.UI_Tween_Cash);

        if (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.GUIExceptions.noDeleteButton)
            ActivateGUIPart(true, Tags.UI_Tween_Delete.ToString());
        if (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.GUIExceptions.noSpecialAbilityButton)
            ActivateGUIPart(true, Tags.UI_Tween_SA.ToString());

        if (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.GUIExceptions.noProgressBar)
            ActivateGUIPart(true, Tags.UI_Tween_Progress.ToString());


        // Puts the destination object at the centre of the counter by averaging its four world
        // corners. For example, corners (0,0), (0,2), (4,2) and (4,0) give (2,1). Nothing happens
        // if either object is missing.
        GameObject coffeeDest = GameObject.Find("Coffee_Destination");
        GameObject coffeeCounter = GameObject.Find("Canvas_Counter_Coffee");
        if (coffeeDest != null && coffeeCounter != null)
        {
            Vector3[] fourCorners = new Vector3[4];
            coffeeCounter.GetComponent<RectTransform>().GetWorldCorners(fourCorners);
            coffeeDest.transform.position = (fourCorners[0] + fourCorners[1] + fourCorners[2] + fourCorners[3]) / 4f;
        }

        GameObject cashDest = GameObject.Find("Cash_Destination");
        GameObject cashCounter = GameObject.Find("Canvas_Counter_Cash");
        if (cashDest != null && cashCounter != null)
        {
            Vector3[] fourCorners = new Vector3[4];
            cashCounter.GetComponent<RectTransform>().GetWorldCorners(fourCorners);
            cashDest.transform.position = (fourCorners[0] + fourCorners[1] + fourCorners[2] + fourCorners[3]) / 4f;
        }


        
    }

    public Tweener ActivateGUIPart(bool activate, Tags tag, int childIdx)
    {return ActivateGUIPart(activate, tag.ToString(), childIdx);}

    /// <summary>
    /// Moves one child of the panel instead of the panel itself. The step is the offset from the
    /// panel to its on-screen sibling: activate adds it and deactivate subtracts it. The move is
    /// relative, so two activations move the child twice. Returns null when no object has the tag.
    /// </summary>
    public Tweener ActivateGUIPart(bool activate, string tag, int childIdx)
    {
        //if the second var is ommitted, use the old method!
        if (childIdx < 0)
            return ActivateGUIPart(activate, tag);
        //otherwise, child X is being moved, not the parent!


        Tweener tw;
        GameObject top = GameObject.FindGameObjectWithTag(tag);
        if (top != null)
        {
            Transform child = top.transform.GetChild(childIdx);
            int oldSiblingIndex = top.transform.GetSiblingIndex();
            Transform target = top.transform.parent.GetChild(oldSiblingIndex + 1);
            Transform outofview = top.transform.parent.GetChild(oldSiblingIndex + 2);
            if (activate)
            {
                // For example, panel at (0,-100) and target at (0,0) give an offset of (0,100), so
                // a child at (10,-100) tweens to (10,0).
                Vector2 diff = target.GetComponent<RectTransform>().anchoredPosition - top.GetComponent<RectTransform>().anchoredPosition;
                RectTransform rtf = child.GetComponent<RectTransform>();
                tw = rtf.DOAnchorPos(rtf.anchoredPosition + diff, 1f);
                tw.OnComplete(() => { LockSelectors(false); });
            }
            else
            {
                Vector2 diff = target.GetComponent<RectTransform>().anchoredPosition - top.GetComponent<RectTransform>().anchoredPosition;
                RectTransform rtf = child.GetComponent<RectTransform>();
                tw = child.GetComponent<RectTransform>().DOAnchorPos(rtf.anchoredPosition - diff, 1f);
            }
        }
        else
        {
            return null;
        }
        return tw;
    }

    //for GUI animation at the very beginning when SS appears
    public bool IsActiveGUIPart(Tags tag)
    {
        // True only when the panel sits on its on-screen sibling's position, so a panel still in
        // mid-tween counts as inactive.
        GameObject top = Helpers.FindGameObjectWithTag(tag);
        if (top != null)
        {
            int oldSiblingIndex = top.transform.GetSiblingIndex();
            Transform target = top.transform.parent.GetChild(oldSiblingIndex + 1);
            Transform outofview = top.transform.parent.GetChild(oldSiblingIndex + 2);

            if  (Mathf.Approximately(0, (top.GetComponent<RectTransform>().anchoredPosition - target.GetComponent<RectTransform>().anchoredPosition).magnitude))
            {
                return true;
            }
        }
        return false;
    }
    //IN CONTRAST TO THE OTHER METHOD, THIS CHECKS AFTER A DESPERATE CHILD
    public bool IsActiveGUIPart(Tags tag, int childIdx)
    {
        // A negative index checks the whole panel. Otherwise a child counts as active when its
        // anchored x is above 0, so x = 0 is inactive; an index out of range gives false.
        if (childIdx < 0)
            return IsActiveGUIPart(tag);
        GameObject top = Helpers.FindGameObjectWithTag(tag);
        if (top != null && childIdx < top.transform.childCount)
        {
            Transform child = top.transform.GetChild(childIdx);
            if (child.GetComponent<RectTransform>().anchoredPosition.x > 0)
            {
                return true;
            }
        }
        return false;
    }

    public Tweener ActivateGUIPart(bool activate, Tags tag)
    {return ActivateGUIPart(activate, tag.ToString());}

    /// <summary>
    /// Tweens the whole panel over 1 s to the anchored position of its next sibling, or of the
    /// sibling after that when deactivating. These positions are absolute, so repeated calls do not
    /// add up. Only activation unlocks the selectors. Returns null if the tag is not found.
    /// </summary>
    public Tweener ActivateGUIPart(bool activate, string tag)
    {
        Tweener tw;
        GameObject top = GameObject.FindGameObjectWithTag(tag);
        if (top != null)
        {
            int oldSiblingIndex = top.transform.GetSiblingIndex();
            Transform target = top.transform.parent.GetChild(oldSiblingIndex + 1);
            Transform outofview = top.transform.parent.GetChild(oldSiblingIndex + 2);
            if (activate)
            {
                tw = top.GetComponent<RectTransform>().DOAnchorPos(target.GetComponent<RectTransform>().anchoredPosition, 1f);
                tw.OnComplete(() => { LockSelectors(false); });
            }
            else
            {
                tw = top.GetComponent<RectTransform>().DOAnchorPos(outofview.GetComponent<RectTransform>().anchoredPosition, 1f);
            }
        }
        else
        {
            return null;
        }
        return tw;
    }

    /// <summary>
    /// Switches the glow on the panel's child at childIndex, toggling its Animator and Image
    /// together. A missing tag or an index out of range does nothing.
    /// </summary>
    public void ActivateButtonHintGlow(bool activate, string tag, int childIndex)
    {
        GameObject go = GameObject.FindGameObjectWithTag(tag);
        if (go == null)
            return;
        if (childIndex >= go.transform.childCount)
            return;
        go = go.transform.GetChild(childIndex).gameObject;
        if (activate)
        {
            go.GetComponent<Animator>().enabled = true;
            go.GetComponent<Image>().enabled = true;
        }
        else
        {
            go.GetComponent<Animator>().enabled = false;
            go.GetComponent<Image>().enabled = false;
        }
    }
    /// <summary>
    /// Works like the glow, but toggles the first child of the child at childIndex.
    /// </summary>
    public void ActivateButtonHintPointer(bool activate, string tag, int childIndex)
    {
        GameObject go = GameObject.FindGameObjectWithTag(tag);
        if (go == null)
            return;
        if (childIndex >= go.transform.childCount)
            return;
        go = go.transform.GetChild(childIndex).GetChild(0).gameObject;
        if (activate)
        {
            go.GetComponent<Animator>().enabled = true;
            go.GetComponent<Image>().enabled = true;
        }
        else
        {
            go.GetComponent<Animator>().enabled = false;
            go.GetComponent<Image>().enabled = false;
        }
    }

    /// <summary>
    /// Slots are matched by their index field, not by child order, and every slot with that index
    /// is toggled. The panel is treated as a tower panel if it has any TowerButton, and otherwise
    /// as a power panel. Child 2's first child of the slot is the pointer.
    /// </summary>
    public void ActivateSlotHintPointer(bool activate, string tag, int childIndex)
    {
        GameObject go = GameObject.FindGameObjectWithTag(tag);
        if (go != null)
        {
            //if the slot is a tower slot
            TowerButton[] towerButtons = go.GetComponentsInChildren<TowerButton>();
            if (towerButtons.Length > 0)
            {
                foreach (TowerButton towerButton in towerButtons)
                {
                    if (towerButton.index == childIndex)
                    {
                        Transform target = towerButton.transform.GetChild(2).transform.GetChild(0);
                        if (activate)
                        {
                            target.GetComponent<Animator>().enabled = true;
                            target.GetComponent<Image>().enabled = true;
                        }
                        else
                        {
                            target.GetComponent<Animator>().enabled = false;
                            target.GetComponent<Image>().enabled = false;
                        }
                    }
                }
            }
            //otherwise, its a powerslot
            else
            {
                PowerSlot[] powerSlots = go.GetComponentsInChildren<PowerSlot>();
                foreach (PowerSlot powerSlot in powerSlots)
                {
                    if (powerSlot.index == childIndex)
                    {
                        Transform target = powerSlot.transform.GetChild(2).transform.GetChild(0);
                        if (activate)
                        {
                            target.GetComponent<Animator>().enabled = true;
                            target.GetComponent<Image>().enabled = true;
                        }
                        else
                        {
                            target.GetComponent<Animator>().enabled = false;
                            target.GetComponent<Image>().enabled = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The power panel must exist, because there is no null check. The hint is child 1 of its first
    /// child.
    /// </summary>
    public void ActivatePowerSlotsHintStatue(bool activate)
    {
        GameObject go = GameObject.FindGameObjectWithTag(Tags.UI_Tween_Powers.ToString());
        go = go.transform.GetChild(0).transform.GetChild(1).gameObject;

        if (activate)
        {
            go.GetComponent<Animator>().enabled = true;
            go.GetComponent<Image>().enabled = true;
        }
        else
        {
            go.GetComponent<Animator>().enabled = false;
            go.GetComponent<Image>().enabled = false;
        }
    }
    /// <summary>
    /// Acts on every object tagged PowerHint; if none are found, nothing happens.
    /// </summary>
    public void ActivatePowerSlotsHintAll(bool activate)
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag(Tags.PowerHint.ToString());
        foreach (GameObject go in gos)
        {
            if (activate)
            {
                go.GetComponent<Animator>().enabled = true;
                go.GetComponent<Image>().enabled = true;
            }
            else
            {
                go.GetComponent<Animator>().enabled = false;
                go.GetComponent<Image>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Switches all power slot hints and the glow at child 1 of the special ability button
    /// together.
    /// </summary>
    public void ActivateSAandPowerSlotsHintAll(bool activate)
    {
        if (activate)
        {
            ActivatePowerSlotsHintAll(true);
            ActivateButtonHintGlow(true, Tags.UI_Tween_SA.ToString(), 1);
        }
        else
        {
            ActivatePowerSlotsHintAll(false);
            ActivateButtonHintGlow(false, Tags.UI_Tween_SA.ToString(), 1);
        }
    }

    /// <summary>
    /// The argument is inverted: true makes every tower selector button non-interactable, and false
    /// makes it usable.
    /// </summary>
    public void LockSelectors(bool val)
    {
        GameObject[] go = Helpers.FindGameObjectsWithTag(Tags.TowerSelector);
        foreach (GameObject g in go)
        {
            g.GetComponent<Button>().interactable = !val;
        }
    }
    //to not consume performance when only a single map is seen.
    public void EnableAvatarCamera(bool val)
    {
        // Does nothing if the scene has no avatar camera.
        GameObject avatarCam = GameObject.Find("AvatarCamera");
        if (avatarCam != null)
            avatarCam.GetComponent<Camera>().enabled = val;
    }

    public void ShakeCamera()
    {
        float shakeSec = 0.1f;
        float shakeStrength = 0.2f;
        int shakeVibrato = 50;
        float shakeRandomness = 90f;

        // Shakes the main camera's position for 0.1 s with strength 0.2, vibrato 50 and randomness
        // 90, as given to DOTween's DOShakePosition.
        Camera.main.DOShakePosition(shakeSec, shakeStrength, shakeVibrato, shakeRandomness);
    }

}
