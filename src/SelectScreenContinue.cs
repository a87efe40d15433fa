/*
 * Controls the continue button of the tower and powerup selection screen. Select and deselect
 * events from the tower and powerup managers set two ready flags. The button unlocks only when
 * both flags are true and locks again when either is cleared. Pressing it either shows a
 * coffee-express warning or tears down the selection screen and initializes the in-game buttons.
 * The handlers are subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectScreenContinue : MonoBehaviour
{
    public GameObject lockButton;
    public GameObject selectionScreen;
    public GameObject avatarCanvas;

    public GameObject CanvasLackCoffeeExpressPrefab;
    /// <summary>
    /// At most one warning is created at a time. The instance is kept here and is given a back
    /// reference through sscont.
    /// </summary>
    private LackCoffeWarning CanvasLackCoffeeExpressInstance;

    private Animator anim;
    private Button continueButton;
    private bool towersReady;
    private bool powersReady;

    private void Start()
    {
        anim = GetComponentInChildren<Animator>();
        // The animator stays disabled while the button is locked. The Button component is expected
        // on the same object as the animator.
        anim.enabled = false;
        continueButton = anim.GetComponent<Button>();


        Singleton<GameLogic>.Instance.towerManager.towersSelectedEvent += OnTowersSelected;
        Singleton<GameLogic>.Instance.towerManager.towersDeselectedEvent += OnTowersDeselect;
        Singleton<GameLogic>.Instance.powerupManager.powerupsSelectedEvent += OnPowerupsSelected;
        Singleton<GameLogic>.Instance.powerupManager.powerupsDeselectedEvent += OnPowerupsDeselect;

        PowerupManager pm = Singleton<GameLogic>.Instance.powerupManager;
        LevelEntry le = Singleton<GameLogic>.Instance.CurrentLevelDescriptor;

        // Powerups count as ready if the level overrides them or the unlocked powers fit in the
        // slots. For example, 3 unlocked with 4 slots is ready, but 5 with 4 is not.
        powersReady = le.overridePowerups || !(pm.unlockedPowers.Count > pm.GetMaxSlots());
        // Towers start ready only when the level overrides them; otherwise a towersSelectedEvent
        // must arrive first.
        towersReady = le.overrideTowers;

        // These scene lookups replace whatever was assigned to the public fields in the inspector.
        selectionScreen = GameObject.Find("Canvas_SelectionScreen");
        avatarCanvas = GameObject.Find("SelectionScreen_Avatar");
    }

    private void OnPowerupsSelected()
    {
        powersReady = true;
        TryActivate();
    }

    private void OnPowerupsDeselect()
    {
        powersReady = false;
        Deactivate();
    }

    private void OnTowersSelected()
    {
        towersReady = true;
        TryActivate();
    }

    private void OnTowersDeselect()
    {
        towersReady = false;
        Deactivate();
    }

    private void OnDestroy()
    {
        // Skips unsubscribing when the GameLogic instance is already gone.
        if (Singleton<GameLogic>.Instance == null)
            return;

        Singleton<GameLogic>.Instance.towerManager.towersSelectedEvent -= OnTowersSelected;
        Singleton<GameLogic>.Instance.towerManager.towersDeselectedEvent -= OnTowersDeselect;
        Singleton<GameLogic>.Instance.powerupManager.powerupsSelectedEvent -= OnPowerupsSelected;
        Singleton<GameLogic>.Instance.powerupManager.powerupsDeselectedEvent -= OnPowerupsDeselect;
    }

    public void OnPointerDown()
    {
        // Objects still tagged TowerSelector count as unselected towers and are destroyed when the
        // press goes through.
        GameObject[] unselectedTowers = GameObject.FindGameObjectsWithTag(Tags.TowerSelector.ToString());
        GameObject avatar = GameObject.Find("AvatarCamera");

        // The warning appears only when towers remain unselected, no warning exists yet and no
        // coffee express is chosen. Otherwise the selection screen is dismissed.
        if (unselectedTowers.Length > 0 && CanvasLackCoffeeExpressInstance == null && !Singleton<GameLogic>.Instance.towerManager.IsCoffeExpressSelected())
        {
            GameObject listWarning = Instantiate(CanvasLackCoffeeExpressPrefab);
            GameObject canvasParent = GameObject.Find("Canvas");
            listWarning.transform.SetParent(canvasParent.transform, false);

            CanvasLackCoffeeExpressInstance = listWarning.GetComponent<LackCoffeWarning>();
            CanvasLackCoffeeExpressInstance.sscont = this;

            if (avatar != null)
            {
                avatar.GetComponent<Camera>().enabled = false;
            }
        }
        else
        {
            //camera zoom
            Singleton<GameLogic>.Instance.cameraManager.OnCameraStartZoom();

            //Destroy Avatar
            Destroy(avatarCanvas);

            //Destroy LevelSelector
            foreach (GameObject go in unselectedTowers)
            {
                Destroy(go);
            }

            //disable avatar camera
            if (avatar != null)
            {
                avatar.GetComponent<Camera>().enabled = false;
                if (avatar.transform.childCount > 0)
                {
                    Destroy(avatar.transform.GetChild(0).gameObject);
                }
            }
            //Check upgrade tutorials if they haven't already been shown!!
            bool upgradePopupShown = Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Binoculars + "_shown");
            // The tutorial canvas is removed only while the binoculars upgrade popup is not yet
            // marked as shown in the profile.
            if (upgradePopupShown == false)
            {
                GameObject tutorial = GameObject.Find("Canvas_Tutorial");
                if (tutorial != null)
                {
                    Destroy(tutorial);
                }
            }
            

            //Initialize Buttons
            Singleton<GameLogic>.Instance.powerupManager.InitializeButtons();
            Singleton<GameLogic>.Instance.towerManager.InitializeButtons();
        }
    }

    private void TryActivate()
    {
        // Both flags are required. The lockButton check stops repeated events from re-running the
        // unlock.
        if (powersReady && towersReady)
        {
            if (lockButton.activeSelf)
            {
                lockButton.SetActive(false);
                anim.enabled = true;
                continueButton.interactable = true;
            }
        }
    }

    /// <summary>
    /// Unlocks regardless of the ready flags and, unlike TryActivate, leaves the animator disabled.
    /// </summary>
    public void ForceActivate()
    {
        if (lockButton.activeSelf)
        {
            lockButton.SetActive(false);
            continueButton.interactable = true;
        }
    }

    private void Deactivate()
    {
        // Undoes TryActivate by showing the lock, stopping the animator and disabling the button.
        // Calls made while already locked do nothing.
        if (!lockButton.activeSelf)
        {
            lockButton.SetActive(true);
            anim.Play(anim.GetCurrentAnimatorStateInfo(0).fullPathHash);
            anim.enabled = false;
            continueButton.interactable = false;
        }
    }
}
