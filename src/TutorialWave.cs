/*
 * Runs one scripted tutorial step as a Wave that is set up in the inspector. Activate runs first
 * and turns things on: prefabs, GUI parts, hints, pointer hands, tutorial text and character
 * dialogue. It also grants money and coffee, and when hasTouchInput is set it waits for one tap.
 * ConditionSatisfied returns true as soon as any enabled goal holds, then hides the hints,
 * pointers, activation prefabs, tutorial text and dialogue bubble. The goals are coffee, money or
 * tower counts, Delete, Special or other powerups, a selected slot, the encyclopedia flag or a
 * tap. Init subscribes to powerup events that feed the delete counter, and OnDestroy removes both
 * subscriptions.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening.Core;
using CodeStage.AntiCheat.ObscuredTypes;

public class TutorialWave : Wave
{
    /// <summary>
    /// Shown in Activate and hidden again once ConditionSatisfied succeeds. Both loops call
    /// SetActive on every entry without a null check, so each entry must be assigned.
    /// </summary>
    public GameObject[] activationPrefabs;
    /// <summary>
    /// Shown in Activate like activationPrefabs, but nothing in this class hides them, so they stay
    /// on after the step ends.
    /// </summary>
    public GameObject[] onOnlyPrefabs;
    /// <summary>
    /// Each entry needs an Animator; Activate fires its Start trigger.
    /// </summary>
    public GameObject[] animationButtons;
    /// <summary>
    /// Each entry needs a parent transform. Activate tweens the entry toward the anchored positions
    /// of its siblings under that parent.
    /// </summary>
    public GameObject[] tweenAnims;
    public bool startLevel = false;
    /// <summary>
    /// Coffee goal threshold, tested as coffeAmount &lt;= current coffee. With 5, holding 4 fails
    /// and holding 5 or more passes.
    /// </summary>
    public int coffeAmount;
    public int moneyAmount;
    /// <summary>
    /// Counts only towers of requiredTowerType. The reverse deselection check in ConditionSatisfied
    /// reads it even when it is 0.
    /// </summary>
    public int towerAmount;
    public TowerTypes requiredTowerType;
    /// <summary>
    /// Both handicaps are added to the coffee and money managers on every call to Activate.
    /// </summary>
    public int activationCoffeeHandicap;
    public int activationMoneyHandicap;
    /// <summary>
    /// None leaves the coffee spawner in whatever state it already has.
    /// </summary>
    public CoffeeSpawnerLogic coffeeLogic = CoffeeSpawnerLogic.None;
    /// <summary>
    /// When set, Activate takes raycast priority and listens for pointer-down. The first
    /// pointer-down that UIEventManager dispatches completes the step.
    /// </summary>
    public bool hasTouchInput = false;
    public bool checkSpecialAttack = false;
    public bool checkSpecialAttack2 = false;
    public bool checkPower = false;
    /// <summary>
    /// One-based slot number: 1 matches the TowerButton whose index is 0, 2 matches index 1. 0
    /// turns the selection goal off.
    /// </summary>
    public int checkTowerSelection = 0;
    /// <summary>
    /// One-based slot number watched by the reverse check in ConditionSatisfied; 0 turns that check
    /// off.
    /// </summary>
    public int towerDeselectionReverseWave = 0;
    /// <summary>
    /// Set by OnPointerDown and never cleared in this class. After one tap, every later
    /// ConditionSatisfied call returns true unless the reverse check overrides it.
    /// </summary>
    private bool userTouched = false;
    /// <summary>
    /// Fetched from the main camera in Init. Activate and OnPointerDown call it whenever
    /// hasTouchInput is set.
    /// </summary>
    private Custom2DRaycaster raycaster;
    public bool checkEncyclopedia = false;
    /// <summary>
    /// Number of Delete powerups needed to pass. deletedTowers counts them, and
    /// deletedTowersSatisfied latches once the count is reached.
    /// </summary>
    public int deletedTowersAmount = 0;
    private int deletedTowers;
    private bool deletedTowersSatisfied;
    /// <summary>
    /// Token looked up through textManager. When it is non-empty, Activate shows the tutorial
    /// canvas with that text and the success reset clears it.
    /// </summary>
    public string tutorialToken;
    /// <summary>
    /// Shows waveManager.continueObj. It only has an effect when tutorialToken is non-empty, both
    /// in Activate and in the reset.
    /// </summary>
    public bool showTapToContinue = false;
    /// <summary>
    /// Passed to GameObject.Find. The object found must have an Animator and an AudioSource among
    /// its children, and a DialogueCharacterEvents when dialoguePosition is set.
    /// </summary>
    public string characterName;
    public string dialogueToken;
    public string dialogueTrigger;
    public GameObject dialogueBubble = null;
    /// <summary>
    /// Read only when dialoguePosition is set; it is copied into the character's moveDuration.
    /// </summary>
    public float dialogueDuration;
    public Transform dialoguePosition = null;
    /// <summary>
    /// When set, each Activate call negates the character's x scale, so two activations with the
    /// flag restore the original facing.
    /// </summary>
    public bool dialogueFlip = false;
    public GameObject dialoguePrefab;
    public PointerHandActivation canvasPointerHandActivation = PointerHandActivation.None;
    /// <summary>
    /// Scene object shown by Activate. It is hidden on success, or when the reverse check sends the
    /// tutorial back a wave.
    /// </summary>
    public GameObject levelPointerHandActivation;
    /// <summary>
    /// Three activation slots and one deactivation slot share the same part-to-tag mapping in
    /// Activate. deactivateGUIPart is applied last, so naming the same part in both leaves it
    /// hidden.
    /// </summary>
    public GUIPartsActivation activateGUIPart = GUIPartsActivation.None;
    public GUIPartsActivation activateGUIPart2 = GUIPartsActivation.None;
    public GUIPartsActivation activateGUIPart3 = GUIPartsActivation.None;
    public GUIPartsActivation deactivateGUIPart = GUIPartsActivation.None;
    public HintActivation hintActivation = HintActivation.None;
    #region Preloaded tutorial level info
    private string loadedLevel;
    private string levelToLoad;
    private string chapterLetter;
    private string levelNumber;
    private string zeroOrOne;
    #endregion
    GameObject tablePrefabA;
    GameObject tablePrefabB;
    public float maxWinTowerDelay;
    private float winTowerCd;
    /// <summary>
    /// Subscribes to powerup events for the life of the wave; OnDestroy unsubscribes.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        // Needs a main camera carrying a Custom2DRaycaster whenever this wave uses hasTouchInput.
        raycaster = Camera.main.GetComponent<Custom2DRaycaster>();

        // Counters restart at zero on each Init. The handler is attached only afterwards, so
        // Delete powerups engaged before Init never count.
        deletedTowers = 0;
        deletedTowersSatisfied = false;
        Singleton<GameLogic>.Instance.powerupManager.powerupEngagedEvent += OnPowerupEngaged;
    }
    /// <summary>
    /// Counts only Delete powerups. A deletedTowersAmount of 0 disables the check.
    /// </summary>
    private void OnPowerupEngaged(PowerupDescriptor descriptor)
    {
        if(descriptor.powerupType == PowerupTypes.Delete)
        {
            deletedTowers++;
        }
        // The flag latches: it is never set back, so the goal stays met for the rest of the wave.
        // With deletedTowersAmount 2, the first Delete gives 1 and the second sets the flag.
        if(deletedTowersAmount != 0 && deletedTowers >= deletedTowersAmount)
        {
            deletedTowersSatisfied = true;
        }
    }
    // Wave tick start conditions
    #region Conditions
    bool CollectedCoffeAmount(int amount)
    {
        // Each of these three goals passes at or above its threshold: amount 5 with exactly 5 held
        // or spawned returns true, with 4 it returns false.
        return amount <= Singleton<GameLogic>.Instance.coffeManager.CoffeAmount;
    }
    bool CollectedMoneyAmount(int amount)
    {
        return amount <= Singleton<GameLogic>.Instance.moneyManager.money;
    }
    bool SpawnedTowersAmount(int amount, TowerTypes towerType)
    {
        return amount <= Singleton<GameLogic>.Instance.towerManager.GetNumSpawnedTowersOfType(towerType);
    }
    bool WasTowerSelected()
    {
        // The tower slot bar is looked up by tag on every call. If no object has that tag, the
        // goal reports false.
        GameObject towersObject = GameObject.FindGameObjectWithTag(Tags.UI_Tween_Towers.ToString());
        if (towersObject != null)
        {
            TowerButton[] towerButtons = towersObject.GetComponentsInChildren<TowerButton>();

            foreach (TowerButton towerButton in towerButtons)
            {
                // index is zero-based and checkTowerSelection is one-based, so checkTowerSelection
                // 2 tests the button with index 1.
                if((towerButton.index + 1) == checkTowerSelection)
                {
                    if(towerButton.buttonIsSelected)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
    bool IsSpecialEngaged()
    {
        foreach (GameObject powerup in Singleton<GameLogic>.Instance.powerupManager.EngagedPowerups)
        {
            // Destroyed entries in EngagedPowerups are skipped here. Objects without a
            // PowerupDescriptor are skipped by the check below.
            if (powerup == null)
                continue;

            PowerupDescriptor descriptor = powerup.GetComponent<PowerupDescriptor>();
            if (descriptor != null && descriptor.powerupType == PowerupTypes.Special)
            {
                return true;
            }
        }

        return false;
    }
    bool IsSpecialEngagedTwice()
    {
        int spCount = 0;

        foreach (GameObject powerup in Singleton<GameLogic>.Instance.powerupManager.EngagedPowerups)
        {
            if (powerup == null)
                continue;

            PowerupDescriptor descriptor = powerup.GetComponent<PowerupDescriptor>();
            if (descriptor != null && descriptor.powerupType == PowerupTypes.Special)
            {
                spCount++;
            }
        }

        // Needs exactly two engaged Special powerups at the moment of the call: one or three give
        // false.
        if(spCount == 2)
        {
            return true;
        }

        return false;
    }
    bool IsPowerEngaged()
    {
        foreach(GameObject powerup in Singleton<GameLogic>.Instance.powerupManager.EngagedPowerups)
        {
            if (powerup == null)
                continue;

            PowerupDescriptor descriptor = powerup.GetComponent<PowerupDescriptor>();
            // Any engaged powerup that is neither Special nor Delete counts as a power.
            if (descriptor != null && descriptor.powerupType != PowerupTypes.Special && descriptor.powerupType != PowerupTypes.Delete)
            {
                return true;
            }
        }

        return false;
    }
    bool WasEncyclopediaOpened()
    {
        // Reads a static flag on EncyclopediaResumeButton; this class never clears it.
        return EncyclopediaResumeButton.encyclopediaClosed;
    }
    #endregion
    // Allows the code inside wave component Start()
    // to execute when condition has been satisfied
    public override bool ConditionSatisfied()
    {
        // Starts from the base result and ORs each enabled goal into it, so any single goal is
        // enough. With coffeAmount 5 and moneyAmount 100, reaching 5 coffee alone completes the
        // step.
        bool satisfied = base.ConditionSatisfied();

        // An amount of 0 disables its check, as checkTowerSelection does.
        // Collect coffe
        if (coffeAmount != 0)
        {
            satisfied |= CollectedCoffeAmount(coffeAmount);
        }
        // Collect money
        if (moneyAmount != 0)
        {
            satisfied |= CollectedMoneyAmount(moneyAmount);
        }
        // Spawn towers
        if (towerAmount != 0)
        {
            satisfied |= SpawnedTowersAmount(towerAmount, requiredTowerType);
        }
        // Delete towers
        satisfied |= deletedTowersSatisfied;
        // Engage special ability
        if (checkSpecialAttack)
        {
            satisfied |= IsSpecialEngaged();
        }
        // Engage special ability
        if (checkSpecialAttack2)
        {
            satisfied |= IsSpecialEngagedTwice();
        }
        // Engage power
        if (checkPower)
        {
            satisfied |= IsPowerEngaged();
        }
        // Select slot
        if (checkTowerSelection != 0)
        {
            satisfied |= WasTowerSelected();
        }
        if (checkTowerSelection != 0)
        {
            satisfied |= WasTowerSelected();
        }
        if (checkEncyclopedia)
        {
            satisfied |= WasEncyclopediaOpened();
        }

        
        // Once a tap has been seen, this keeps the result true on every later call.
        satisfied |= userTouched;

        #region Reset tutorial parameters
        // This cleanup runs on every call in which a goal holds, so repeated calls hide the same
        // hints and objects again.
        if (satisfied)
        {
            Singleton<GameLogic>.Instance.cameraManager.ActivateSAandPowerSlotsHintAll(false);
            Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintGlow(false, Tags.UI_Tween_Delete.ToString(), 1);
            Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintPointer(false, Tags.UI_Tween_SA.ToString(), 2);
            Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintPointer(false, Tags.UI_Tween_Delete.ToString(), 2);

            // Slot pointers are hidden only for slots the current level has. maxTowerSlots 1 hides
            // slot 0 only; 2 or more hides slots 0 and 1.
            if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.maxTowerSlots > 0)
            {
                Singleton<GameLogic>.Instance.cameraManager.ActivateSlotHintPointer(false, Tags.UI_Tween_Towers.ToString(), 0);
            }
            if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.maxTowerSlots > 1)
            {
                Singleton<GameLogic>.Instance.cameraManager.ActivateSlotHintPointer(false, Tags.UI_Tween_Towers.ToString(), 1);
            }
            if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.maxPowerupSlots > 0)
            {
                Singleton<GameLogic>.Instance.cameraManager.ActivateSlotHintPointer(false, Tags.UI_Tween_Powers.ToString(), 0);
            }
            if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.maxPowerupSlots > 1)
            {
                Singleton<GameLogic>.Instance.cameraManager.ActivateSlotHintPointer(false, Tags.UI_Tween_Powers.ToString(), 1);
            }

            // Only activationPrefabs are switched off here; onOnlyPrefabs remain active.
            if (activationPrefabs.Length > 0)
            {
                foreach (GameObject gameObject in activationPrefabs)
                {
                    gameObject.SetActive(false);
                }
            }

            if (levelPointerHandActivation != null)
            {
                levelPointerHandActivation.SetActive(false);
            }

            // The tap-to-continue object is hidden only when showTapToContinue says this wave
            // showed it.
            if (tutorialToken != string.Empty)
            {
                if (showTapToContinue)
                {
                    Singleton<GameLogic>.Instance.waveManager.continueObj.SetActive(false);
                }

                Singleton<GameLogic>.Instance.waveManager.tutorialText.text = string.Empty;

                if (Singleton<GameLogic>.Instance.waveManager.canvasTutorial != null)
                {
                    Singleton<GameLogic>.Instance.waveManager.canvasTutorial.SetActive(false);
                }
            }

            // The character is looked up by name again, its audio stops and it gets the Idle
            // trigger. Any flip from dialogueFlip is left in place.
            if (characterName != string.Empty)
            {
                GameObject character = GameObject.Find(characterName);
                character.GetComponentInChildren<AudioSource>().Stop();
                character.GetComponentInChildren<Animator>().SetTrigger("Idle");

                if (dialogueBubble != null)
                {
                    dialogueBubble.SetActive(false);
                }
            }
        }
        #endregion

        #region Reverse tower deselection test, might be unused
        // This block runs only while fewer than towerAmount towers of requiredTowerType exist.
        // With towerAmount 0, the <= test passes for any non-negative count, so the block is
        // skipped.
        if (!SpawnedTowersAmount(towerAmount, requiredTowerType))
        {
            if (towerDeselectionReverseWave != 0)
            {
                GameObject towersObject = GameObject.FindGameObjectWithTag(Tags.UI_Tween_Towers.ToString());
                if (towersObject != null)
                {
                    TowerButton[] towerButtons = towersObject.GetComponentsInChildren<TowerButton>();

                    foreach (TowerButton towerButton in towerButtons)
                    {
                        // For towerDeselectionReverseWave 1, this watches the button with index 0.
                        // Finding that button deselected undoes the step.
                        if ((towerButton.index + 1) == towerDeselectionReverseWave)
                        {
                            if(!towerButton.buttonIsSelected)
                            {
                                satisfied = false;

                                // Clears isActivated and returns early so the previous wave can
                                // run again.
                                isActivated = false;
                                if (levelPointerHandActivation != null)
                                {
                                    levelPointerHandActivation.SetActive(false);
                                }
                                Singleton<GameLogic>.Instance.waveManager.ActivatePreviousWave(0.1f);

                                return satisfied;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        return satisfied;
    }
    // Wave init , called once
    public override void Activate()
    {
        // Activates certain waves when wave is first activated
        base.Activate();

        #region Activations

        #region Prefab activations
        if (activationPrefabs.Length > 0)
        {
            foreach (GameObject gameObject in activationPrefabs)
            {
                gameObject.SetActive(true);
            }
        }
        if (onOnlyPrefabs.Length > 0)
        {
            foreach (GameObject gameObject in onOnlyPrefabs)
            {
                gameObject.SetActive(true);
            }
        }
        if (animationButtons.Length > 0)
        {
            foreach (GameObject animationButton in animationButtons)
            {
                animationButton.GetComponent<Animator>().SetTrigger("Start");
            }
        }
        if (tweenAnims.Length > 0)
        {
            foreach (GameObject tweenAnim in tweenAnims)
            {
                // Select all child buttons
                for (int i = 0; i < tweenAnim.transform.parent.childCount; i++)
                {
                    // parent store the location where other buttons will move
                    Transform childButton = tweenAnim.transform.parent.GetChild(i);

                    // tweenAnim itself is skipped. Each other sibling starts a one-second DOTween
                    // move of tweenAnim to that sibling's anchoredPosition, so with one sibling it
                    // slides onto that sibling's spot.
                    if (childButton != tweenAnim.transform)
                    {
                        RectTransform rtTweenAnim = tweenAnim.GetComponent<RectTransform>();
                        RectTransform rtChildButton = childButton.GetComponent<RectTransform>();
                        rtTweenAnim.DOAnchorPos(rtChildButton.anchoredPosition, 1f);
                    }
                }
            }
        }
        #endregion
        #region Coffe spawn logic
        switch (coffeeLogic)
        {
            case CoffeeSpawnerLogic.None:
                break;
            case CoffeeSpawnerLogic.Enable:
                // Enable copies initialCoffeSpawnerCooldown into the spawner's cd before enabling
                // it, so cd starts from that value whatever it held before.
                Singleton<GameLogic>.Instance.coffeSpawner.cd = Singleton<GameLogic>.Instance.GlobalDescriptor.initialCoffeSpawnerCooldown;
                Singleton<GameLogic>.Instance.coffeSpawner.enabled = true;
                break;
            case CoffeeSpawnerLogic.Disable:
                // Disable only switches the component off; cd is left as it was.
                Singleton<GameLogic>.Instance.coffeSpawner.enabled = false;
                break;
        }
        #endregion
        #region GUI activations
        switch (activateGUIPart)
        {
            case GUIPartsActivation.None:
                break;
            case GUIPartsActivation.CoffeeCounter:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Coffee.ToString());
                break;
            case GUIPartsActivation.CashCounter:
                // CashCounter passes a Tags value rather than a string. It picks
                // UI_SE_Manager_Money when localMoney is set and UI_Tween_Cash otherwise.
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Singleton<GameLogic>.Instance.localMoney ? Tags.UI_SE_Manager_Money : Tags.UI_Tween_Cash);
                break;
            case GUIPartsActivation.DeleteButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Delete.ToString());
                break;
            case GUIPartsActivation.SpecialAbilityButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_SA.ToString());
                break;
            case GUIPartsActivation.EncyclopediaButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Button_Enc.ToString());
                break;
            case GUIPartsActivation.TowerSlots:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Towers.ToString());
                break;
            case GUIPartsActivation.PowerSlots:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Powers.ToString());
                break;
            case GUIPartsActivation.EndTap:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_EndTap.ToString());
                break;
            case GUIPartsActivation.LevelProgress:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Progress.ToString());
                break;
            case GUIPartsActivation.TaskIcon:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Tasks_Icon.ToString());
                break;
            case GUIPartsActivation.TaskPanel:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Tasks_Start.ToString());
                break;
            case GUIPartsActivation.BossProgress:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Boss.ToString());
                break;
        }
        // Uses the same mapping as activateGUIPart, so one wave can show up to three parts.
        switch (activateGUIPart2)
        {
            case GUIPartsActivation.None:
                break;
            case GUIPartsActivation.CoffeeCounter:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Coffee.ToString());
                break;
            case GUIPartsActivation.CashCounter:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Singleton<GameLogic>.Instance.localMoney ? Tags.UI_SE_Manager_Money : Tags.UI_Tween_Cash);
                break;
            case GUIPartsActivation.DeleteButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Delete.ToString());
                break;
            case GUIPartsActivation.SpecialAbilityButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_SA.ToString());
                break;
            case GUIPartsActivation.EncyclopediaButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Button_Enc.ToString());
                break;
            case GUIPartsActivation.TowerSlots:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Towers.ToString());
                break;
            case GUIPartsActivation.PowerSlots:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Powers.ToString());
                break;
            case GUIPartsActivation.EndTap:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_EndTap.ToString());
                break;
            case GUIPartsActivation.LevelProgress:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Progress.ToString());
                break;
            case GUIPartsActivation.TaskIcon:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Tasks_Icon.ToString());
                break;
            case GUIPartsActivation.TaskPanel:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Tasks_Start.ToString());
                break;
            case GUIPartsActivation.BossProgress:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Boss.ToString());
                break;
        }
        switch (activateGUIPart3)
        {
            case GUIPartsActivation.None:
                break;
            case GUIPartsActivation.CoffeeCounter:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Coffee.ToString());
                break;
            case GUIPartsActivation.CashCounter:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Singleton<GameLogic>.Instance.localMoney ? Tags.UI_SE_Manager_Money : Tags.UI_Tween_Cash);
                break;
            case GUIPartsActivation.DeleteButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Delete.ToString());
                break;
            case GUIPartsActivation.SpecialAbilityButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_SA.ToString());
                break;
            case GUIPartsActivation.EncyclopediaButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Button_Enc.ToString());
                break;
            case GUIPartsActivation.TowerSlots:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Towers.ToString());
                break;
            case GUIPartsActivation.PowerSlots:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Powers.ToString());
                break;
            case GUIPartsActivation.EndTap:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_EndTap.ToString());
                break;
            case GUIPartsActivation.LevelProgress:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Progress.ToString());
                break;
            case GUIPartsActivation.TaskIcon:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Tasks_Icon.ToString());
                break;
            case GUIPartsActivation.TaskPanel:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Tasks_Start.ToString());
                break;
            case GUIPartsActivation.BossProgress:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Boss.ToString());
                break;
        }

        // Runs after all three activations, so it wins when they name the same part.
        switch (deactivateGUIPart)
        {
            case GUIPartsActivation.None:
                break;
            case GUIPartsActivation.CoffeeCounter:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Coffee.ToString());
                break;
            case GUIPartsActivation.CashCounter:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Singleton<GameLogic>.Instance.localMoney ? Tags.UI_SE_Manager_Money : Tags.UI_Tween_Cash);
                break;
            case GUIPartsActivation.DeleteButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Delete.ToString());
                break;
            case GUIPartsActivation.SpecialAbilityButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_SA.ToString());
                break;
            case GUIPartsActivation.EncyclopediaButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Button_Enc.ToString());
                break;
            case GUIPartsActivation.TowerSlots:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Towers.ToString());
                break;
            case GUIPartsActivation.PowerSlots:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Powers.ToString());
                break;
            case GUIPartsActivation.EndTap:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_EndTap.ToString());
                break;
            case GUIPartsActivation.LevelProgress:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Progress.ToString());
                break;
            case GUIPartsActivation.TaskIcon:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Tasks_Icon.ToString());
                break;
            case GUIPartsActivation.TaskPanel:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Tasks_Start.ToString());
                break;
            case GUIPartsActivation.BossProgress:
                Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Boss.ToString());
                break;
        }
        #endregion
        #region Hints
        switch (hintActivation)
        {
            case HintActivation.None:
                break;
            case HintActivation.Delete:
                Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintGlow(true, Tags.UI_Tween_Delete.ToString(), 1);
                break;
            case HintActivation.SA:
                Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintGlow(true, Tags.UI_Tween_SA.ToString(), 1);
                break;
            case HintActivation.Encyclopedia:
                Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintGlow(true, Tags.UI_Tween_Button_Enc.ToString(), 0);
                break;
            case HintActivation.PowerStatue:
                Singleton<GameLogic>.Instance.cameraManager.ActivatePowerSlotsHintStatue(true);
                break;
            case HintActivation.PowerTeleport:
                break;
            case HintActivation.AllPowers:
                Singleton<GameLogic>.Instance.cameraManager.ActivatePowerSlotsHintAll(true);
                break;
            case HintActivation.SAandAllTowers:
                Singleton<GameLogic>.Instance.cameraManager.ActivateSAandPowerSlotsHintAll(true);
                break;
            case HintActivation.SAandTeleportation:
                // SAandTeleportation lights the same SA glow as HintActivation.SA.
                Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintGlow(true, Tags.UI_Tween_SA.ToString(), 1);
                break;
        }
        #endregion
        #region Pointers
        // The SA, Delete and slot pointers set here are the same ones ConditionSatisfied hides on
        // success.
        switch (canvasPointerHandActivation)
        {
            case PointerHandActivation.None:
                break;
            case PointerHandActivation.A02_SAButton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintPointer(true, Tags.UI_Tween_SA.ToString(), 2);
                break;
            case PointerHandActivation.A02_DeleteButtton:
                Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintPointer(true, Tags.UI_Tween_Delete.ToString(), 2);
                break;
            case PointerHandActivation.A08_Encyclopedia:
                Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintPointer(true, Tags.UI_Tween_Button_Enc.ToString(), 1);
                break;
            case PointerHandActivation.A01_TowerSlot1:
                Singleton<GameLogic>.Instance.cameraManager.ActivateSlotHintPointer(true, Tags.UI_Tween_Towers.ToString(), 0);
                break;
            case PointerHandActivation.A03_TowerSlot2:
                Singleton<GameLogic>.Instance.cameraManager.ActivateSlotHintPointer(true, Tags.UI_Tween_Towers.ToString(), 1);
                break;
            case PointerHandActivation.A04_PowerSlot1:
                Singleton<GameLogic>.Instance.cameraManager.ActivateSlotHintPointer(true, Tags.UI_Tween_Powers.ToString(), 0);
                break;
            case PointerHandActivation.A07_PowerSlot2:
                Singleton<GameLogic>.Instance.cameraManager.ActivateSlotHintPointer(true, Tags.UI_Tween_Powers.ToString(), 1);
                break;
        }
        // Hidden again on success or by the reverse check in ConditionSatisfied.
        if (levelPointerHandActivation != null)
        {
            levelPointerHandActivation.SetActive(true);
        }
        #endregion
        #region Handicaps
        // Applied on each call to Activate, after all GUI and hint changes.
        Singleton<GameLogic>.Instance.moneyManager.AddMoney(activationMoneyHandicap);
        Singleton<GameLogic>.Instance.coffeManager.IncreaseCoffee(activationCoffeeHandicap);
        #endregion
        #region Tutorial bubble
        if (tutorialToken != string.Empty)
        {
            // waveManager.canvasTutorial must be assigned for any wave that has a tutorialToken.
            Singleton<GameLogic>.Instance.waveManager.canvasTutorial.SetActive(true);
            // The visible text comes from textManager for the token, not from the token itself.
            Singleton<GameLogic>.Instance.waveManager.tutorialText.text = Singleton<GameLogic>.Instance.textManager.GetString(tutorialToken);

            if (showTapToContinue)
            {
                Singleton<GameLogic>.Instance.waveManager.continueObj.SetActive(true);
            }
        }
        #endregion
        #region Dialogue

        if (characterName != string.Empty)
        {
            if (dialogueBubble != null)
            {
                dialogueBubble.SetActive(true);

                // The bubble needs a Text among its children; it shows the string looked up for
                // dialogueToken.
                dialogueBubble.GetComponentInChildren<Text>().text = Singleton<GameLogic>.Instance.textManager.GetString(dialogueToken);
            }

            GameObject character = GameObject.Find(characterName);

            // A local scale of (1, 1, 1) becomes (-1, 1, 1), and the next flip turns it back.
            if (dialogueFlip)
            {
                Vector3 characterScale = character.transform.localScale;
                characterScale.x *= -1;
                character.transform.localScale = characterScale;
            }

            if (dialogueTrigger != string.Empty)
            {
                // Clearing Idle first stops a trigger still pending from an earlier reset from
                // competing with the dialogue trigger.
                character.GetComponentInChildren<Animator>().ResetTrigger("Idle");
                character.GetComponentInChildren<Animator>().SetTrigger(dialogueTrigger);
            }

            if (dialoguePosition != null)
            {
                // Only the destination and duration are stored here; DialogueCharacterEvents is
                // left to carry out the move.
                DialogueCharacterEvents events = character.GetComponentInChildren<DialogueCharacterEvents>();
                events.moveDestination = dialoguePosition.position;
                events.moveDuration = dialogueDuration;
            }
        }

        // Independent of characterName: the prefab is spawned at dialoguePosition whenever both
        // fields are set.
        if (dialoguePrefab != null && dialoguePosition != null)
        {
            GameObject dialogueObj = Instantiate(dialoguePrefab);
            dialogueObj.transform.position = dialoguePosition.position;
        }

        #endregion
        #region Money

        // Matched by instance name, including the (Clone) suffix Unity gives instantiated prefabs.
        // Each object tagged UI_TX must carry a Bill.
        if (name == "Wave_GatherCash(Clone)")
        {
            GameObject[] billsNumObjs = GameObject.FindGameObjectsWithTag(Tags.UI_TX.ToString());
            foreach (GameObject billsNumObj in billsNumObjs)
            {
                billsNumObj.GetComponent<Bill>().CollectMoneyOnEnd();
            }
        }

        #endregion
        #region Load level

        // The scene is picked by instance name. The rest of Activate still runs in this call after
        // the load is requested.
        if (name == "Wave_LoadLevel(Clone)")
        {
            Application.LoadLevel("_MAP");
        }
        if (name == "Wave_LoadOutro(Clone)")
        {
            Application.LoadLevel("_OUTRO");
        }
        #endregion

        #endregion

        // Event has been fired for user touch, tutorial workflow is continued
        if (hasTouchInput)
        {
            // TakePriority may return null. Otherwise its mask becomes 1 << 11, which is 2048, a
            // value with a single bit set.
            PriorityToken newToken = raycaster.TakePriority(this);
            if (newToken != null)
                newToken.mask = 1 << 11;
            // Removed first, so a wave activated again before its tap listens once.
            Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;
            Singleton<UIEventManager>.Instance.pointerDownEvent += OnPointerDown;
        }
    }
    /// <summary>
    /// Sets the touch flag, hands raycast priority back and stops listening for taps.
    /// </summary>
    public void OnPointerDown(object caller, PointerEventData eventData)
    {
        // Any pointer-down dispatched by UIEventManager counts; caller and eventData are not
        // inspected.
        if (hasTouchInput)
        {
            userTouched = true;
            // Priority is handed back and the listener removed on the first tap, so later taps no
            // longer reach this wave.
            raycaster.ReturnPriority(this);
            Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;
        }
    }

    void OnDestroy()
    {
        // The managers outlive the wave; they can be gone during teardown.
        if (Singleton<GameLogic>.Instance != null)
        {
            Singleton<GameLogic>.Instance.powerupManager.powerupEngagedEvent -= OnPowerupEngaged;
        }
        // The tap listener is removed here as well, for a wave destroyed before any tap arrived.
        if (hasTouchInput && Singleton<UIEventManager>.Instance != null)
        {
            Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;
        }
    }
}
