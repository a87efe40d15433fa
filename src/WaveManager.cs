/*
 * Steps through the child waves of one Waves container, in sibling order. OnInitLevel picks the
 * container. When a tutorial canvas exists, it also inserts the shared start, progress, boss,
 * end-of-level and loading waves. OnStartLevel then lets Update run. Update selects the first
 * child, and each time the active wave's ConditionSatisfied or forceActivate holds, it moves to
 * the next child, which is activated when its timer expires. Columns reported by any wave are
 * relayed through columnReached, highest only.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WaveManager : MonoBehaviour, IPausable, ILevelManager
{
    public GameObject canvasTutorial;
    public GameObject continueObj;
    public Text tutorialText;
    public Text continueText;

    public float startDelay;
    /// <summary>
    /// Update does nothing until OnStartLevel sets this, and OnStartLevel only sets it after
    /// OnInitLevel has run.
    /// </summary>
    bool levelStarted;
    Transform waves;
    /// <summary>
    /// Index of the active child in waves; -1 before the first wave is chosen.
    /// </summary>
    public int activatedWaveIndex;
    Wave activeWave;

    public GameObject[] allTowers;

    public event ColumnHandler columnReached;
    public delegate void ColumnHandler(int columnIdx);

    public Transform Waves
    {
        get
        {
            return waves;
        }
    }

    public Wave ActiveWave
    {
        get
        {
            return activeWave;
        }
    }

    /// <summary>
    /// Starts at -1 so column 0 fires. After that, only a strictly higher column from any wave
    /// raises the event.
    /// </summary>
    int maxColumn = -1;
    public void OnColumnReached(int i)
    {
        if (i > maxColumn)
        {
            maxColumn = i;
            if (columnReached != null)
            {
                columnReached(maxColumn);
            }
        }
    }

    public void OnInitLevel(int level)
    {
        // With no tagged wave container, the component disables itself, so Update never runs.
        GameObject[] wvs = Helpers.FindGameObjectsWithTag(Tags.Waves);
        if (wvs.Length == 0)
        {
            this.enabled = false;
            return;
        }

        // Takes the first tagged object that either has no ForFirstPlay or has one with Persists
        // set. If none qualifies, waves is not assigned here.
        foreach (GameObject wave in wvs)
        {
            ForFirstPlay ffp = wave.GetComponent<ForFirstPlay>();
            if (ffp != null)
            {
                if (ffp.Persists)
                {
                    waves = wave.transform;
                    break;
                }
            }
            else
            {
                waves = wave.transform;
                break;
            }

        }

        activatedWaveIndex = -1;


        initilized = true;

        levelStarted = false;

        canvasTutorial = GameObject.Find("Canvas_Tutorial");

        if (canvasTutorial)
        {
            // Clears the level's own waves, leaving only the shared ones added below. Destroy is
            // deferred to the end of the frame, so childCount stays stable through this loop.
            if (Singleton<GameLogic>.Instance.skippingLevelsEnabled)
            {
                for (int i = 0; i < waves.childCount; i++)
                {
                    Destroy(waves.GetChild(i).gameObject);
                }
            }

            tutorialText = canvasTutorial.GetComponent<CanvasTutorialGroup>().tutorialObject.GetComponent<Text>();
            continueText = canvasTutorial.GetComponent<CanvasTutorialGroup>().continueObject.GetComponentInChildren<Text>();
            continueText.text = Singleton<GameLogic>.Instance.textManager.GetString("tut_continue");
            continueObj = canvasTutorial.GetComponent<CanvasTutorialGroup>().continueObject;

            continueObj.SetActive(false);
            canvasTutorial.SetActive(false);
            
            // The start and progress waves are placed at indices 0 and 1, so they run before the
            // level's waves.
            if (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.dontUseStartWave)
            {
                GameObject startLevel = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.startLevel, this.transform.position, Quaternion.identity);
                startLevel.transform.parent = waves;
                startLevel.transform.SetSiblingIndex(0);

                GameObject levelProgress = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.levelProgress, this.transform.position, Quaternion.identity);
                levelProgress.transform.parent = waves;
                levelProgress.transform.SetSiblingIndex(1);
            }

            // Takes the two characters after the first one of the scene name; for example, "B07"
            // gives "07". Level 15 gets no boss-appearance wave.
            string lvlNum = Application.loadedLevelName.Substring(1, 2);
            if (lvlNum != "15")
            {
                GameObject bossAppears = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.hipsterInvasion, this.transform.position, Quaternion.identity);
                bossAppears.transform.parent = waves;
                // Moves the just-appended wave one place up, so it sits just before the child that
                // was last until now.
                bossAppears.transform.SetSiblingIndex(bossAppears.transform.GetSiblingIndex() - 1);
            }



            GameObject killAll = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.killAll);
            // worldPositionStays false keeps the prefab's local transform under the container.
            killAll.transform.SetParent(waves, false);

           GameObject congratulations = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.congratulations, this.transform.position, Quaternion.identity);
            congratulations.transform.parent = waves;

            GameObject tapToContinue = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.tapToContinue, this.transform.position, Quaternion.identity);
            tapToContinue.transform.parent = waves;


            GameObject showPrize = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.showPrize, this.transform.position, Quaternion.identity);
            showPrize.transform.parent = waves;

            // The reward wave is added only for a level not yet completed that is not the last
            // level.
            if (!(bool)Singleton<GameLogic>.Instance.profileManager.GetLevelBool(Singleton<GameLogic>.Instance.CurrentLevelDescriptor.levelID, LevelInfoTokens.Completed) 
                && !Singleton<GameLogic>.Instance.CurrentLevelDescriptor.isLastLevel)
            {
                GameObject reward = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.reward, this.transform.position, Quaternion.identity);
                reward.transform.parent = waves;
            }

            GameObject final = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.final, this.transform.position, Quaternion.identity);
            final.transform.parent = waves;

            GameObject setTriggers = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.setTriggers, this.transform.position, Quaternion.identity);
            setTriggers.transform.parent = waves;

            GameObject showLoading = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.showLoading, this.transform.position, Quaternion.identity);
            showLoading.transform.parent = waves;
            // The scene "B15" ends with the outro wave; every other scene ends with loadLevel.
            if (Application.loadedLevelName == "B15")
            {
             GameObject loadOutro = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.loadOutro, this.transform.position, Quaternion.identity);
                loadOutro.transform.parent = waves;

            }
            else
            {
                GameObject loadLevel = GameObject.Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.commonWaves.loadLevel, this.transform.position, Quaternion.identity);
                loadLevel.transform.parent = waves;
            }
        }


    }

    /// <summary>
    /// One-shot request to advance; Update clears it once used.
    /// </summary>
    public bool forceActivate { get; set; }
    
    /// <summary>
    /// Needs activeWave, so it only works after Update has chosen the first wave.
    /// </summary>
    public void LockActiveWave(bool val)
    {
        activeWave.locked = val;
    }

    public void OnStartLevel()
    {
        if (initilized)
        {
            levelStarted = true;
        }
    }

    /// <summary>
    /// True only when every child wave's progress is approximately 1. It reads Wave from each
    /// child, so every child needs one.
    /// </summary>
    bool HasLevelEnd()
    {
        foreach (Transform item in waves)
        {
            Wave wv = item.GetComponent<Wave>();
            if (!Mathf.Approximately(1f, wv.currentDemage))
            {
                return false;
            }

        }
        return true;
    }

    bool initilized;
    float activateWaveTimer;

    void Update()
    {
        if (!levelStarted)
        {
            return;
        }

        // Pausing is read from the global pausable here, so Pause and Resume need no body.
        if (Singleton<GameLogic>.Instance.pausable.Paused)
        {
            return;
        }

        // A timer of 0 still passes the >= test, drops below zero in the same frame and activates
        // at once. Once negative it stops, so Activate runs once per selected wave.
        if (activateWaveTimer >= 0f)
        {
            activateWaveTimer -= Time.deltaTime;
            if (activateWaveTimer <= 0f && activeWave != null)
            {
                activeWave.Activate();
            }
        }

            // On the first running frame, the first child is selected, with a timer of its own
            // delayOut.
            if (activatedWaveIndex == -1)
            {
                if (activatedWaveIndex + 1 < waves.childCount)
                {
                    ActivateWave(0f);
                }
                return;
            }



        // Checked every frame, including while the timer of a wave not yet activated is still
        // running.
        if (activeWave.ConditionSatisfied() || forceActivate)
        {
          
          forceActivate = false;
          
          Singleton<GameLogic>.Instance.cameraManager.ActivateSAandPowerSlotsHintAll(false);
          Singleton<GameLogic>.Instance.cameraManager.ActivateButtonHintGlow(false, Tags.UI_Tween_Delete.ToString(), 1);
            
          
            // After the last child nothing advances, even if its condition keeps holding.
            if (activatedWaveIndex + 1 < waves.childCount)
            {
                ActivateWave(activeWave.delayOut);
            }

        }
    }

    /// <summary>
    /// The activation timer comes from the newly selected wave's own delayOut.
    /// </summary>
    void ActivateWave(float delay)
    {
        activeWave = waves.GetChild(activatedWaveIndex + 1).GetComponent<Wave>();
        activatedWaveIndex++;
        activateWaveTimer = activeWave.delayOut;

    }

    /// <summary>
    /// Steps back one child and arms the timer with that wave's delayOut, so Update calls Activate
    /// on it again when the timer expires.
    /// </summary>
    public void ActivatePreviousWave(float delay)
    {
        activeWave = waves.GetChild(activatedWaveIndex - 1).GetComponent<Wave>();
        activatedWaveIndex--;
        activateWaveTimer = activeWave.delayOut;
    }

    public void Pause()
    {
    }

    public void Resume()
    {
    }

}
