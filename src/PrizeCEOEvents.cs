/*
 * Runs the end-of-level prize sequence for the CEO character, driven by its Animator through state
 * behaviours. Start moves the cash display and parents this object under the prize cash counter.
 * Each entry into the main state calls OnMainEnter, which handles the next step held in mainCount.
 * Balloon, workers and tables each get a happy or angry reaction from the star manager, and the
 * fourth entry saves level progress. AddMoney reads the same counter after it has moved on, and
 * the summary step needs the card object that CreateCards makes when the spawn state exits.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;

/// <summary>
/// Representa el controlador del ceo del prize
/// </summary>
public class PrizeCeoEvents : MonoBehaviour
{
    /// <summary>
    /// Parameter names are hashed once so the later SetTrigger and SetInteger calls pass ids; each
    /// string must match a parameter in the attached Animator controller.
    /// </summary>
    private int show_happy_trg = Animator.StringToHash("ShowHappy");
    private int show_happy_int = Animator.StringToHash("ShowHappyIndex");
    private int show_angry_trg = Animator.StringToHash("ShowAngry");
    private int show_angry_int = Animator.StringToHash("ShowAngryIndex");
    private int show_summary_trg = Animator.StringToHash("ShowSummary");

    private int cardsEnd_trg = Animator.StringToHash("Trigger_CardsEnd");

    public GameObject prizeBalloonPrefab;
    public GameObject prizeWorkersPrefab;
    public GameObject prizeTablesPrefab;

    /// <summary>
    /// Step counter for OnMainEnter: 0 is balloon, 1 workers, 2 tables and 3 summary. It goes up
    /// after every entry, so AddMoney sees one more than the step just shown.
    /// </summary>
    private int mainCount;

    public GameObject prizeCardsPrefab;
    /// <summary>
    /// Set by CreateCards and read in the summary step to fire the cards end trigger.
    /// </summary>
    private GameObject prizeCardsInstance;

    private Animator animator;

    protected AudioSource asource;
    /// <summary>
    /// When false, PlaySoundObject spawns nothing, while PlaySound still plays; PrizePackEvents
    /// clears it when a tap speeds the sequence up.
    /// </summary>
    bool _audioEnabled;

    public bool audioEnabled
    {
        get { return _audioEnabled; }
        set { _audioEnabled = value; }
    }

    private void Start()
    {
        _audioEnabled = true;
        animator = GetComponent<Animator>();
        asource = GetComponent<AudioSource>();
        Singleton<GameLogic>.Instance.localMoney = false;
        Transform endLevelMoney = GameObject.Find("Counter_Cash_End_Prize").transform;
        Transform cashCounter = GameObject.Find("Counter_Cash_Dest_Prize").transform;
        GameObject tween_cash = GameObject.FindGameObjectWithTag(Tags.UI_Tween_Cash.ToString());

        //colocar en posición origen
        if (tween_cash != null)
        {
            RectTransform rTrans = tween_cash.GetComponent<RectTransform>();
            // The cash tween object starts at the end-level counter's anchored position and moves
            // to the destination counter over one second.
            rTrans.anchoredPosition = endLevelMoney.GetComponent<RectTransform>().anchoredPosition;

            //mover money display(money text del control) a su destino
            rTrans.DOAnchorPos(cashCounter.GetComponent<RectTransform>().anchoredPosition, 1);
        }
        mainCount = 0;

        // Passing true keeps the world position on reparenting; the next line then puts the CEO at
        // a fixed offset from the counter, keeping its current z.
        this.transform.SetParent(GameObject.Find("Counter_Cash_Dest_Prize").transform, true); 
        this.transform.localPosition = new Vector3(-260, -30, this.transform.localPosition.z);
    }

    public void PlaySoundObject(GameObject s)
    {
        if (_audioEnabled)
            Instantiate(s);
    }

    /// <summary>
    /// Evento del estado; se van comprando carta a carta
    /// </summary>
    public void OnMainEnter()
    {
        switch (mainCount)
        {
            case 0:
                // The balloon step is happy, and spawns its prize, only when the balloon was
                // touched; an untouched balloon gets the angry reaction.
                if (!Singleton<GameLogic>.Instance.starManager.BalloonUntouched)
                {
                    Instantiate(prizeBalloonPrefab);
                    // Integer Random.Range excludes the maximum, so the reaction index is 1 to 4.
                    animator.SetInteger(show_happy_int, Random.Range(1, 5));
                    animator.SetTrigger(show_happy_trg);
                }
                else
                {
                    animator.SetInteger(show_angry_int, Random.Range(1, 5));
                    animator.SetTrigger(show_angry_trg);
                }
                break;
            case 1:
                if (!Singleton<GameLogic>.Instance.starManager.TowerDestroyed)
                {
                    Instantiate(prizeWorkersPrefab);
                    animator.SetInteger(show_happy_int, Random.Range(1, 5));
                    animator.SetTrigger(show_happy_trg);
                }
                else
                {
                    animator.SetInteger(show_angry_int, Random.Range(1, 5));
                    animator.SetTrigger(show_angry_trg);
                }
                break;
            case 2:
                if (!Singleton<GameLogic>.Instance.starManager.TableTaken)
                {
                    Instantiate(prizeTablesPrefab);
                    animator.SetInteger(show_happy_int, Random.Range(1, 5));
                    animator.SetTrigger(show_happy_trg);
                }
                else
                {
                    animator.SetInteger(show_angry_int, Random.Range(1, 5));
                    animator.SetTrigger(show_angry_trg);
                }
                break;
            case 3:
                animator.SetTrigger(show_summary_trg);

                ProfileManager pManager = Singleton<GameLogic>.Instance.profileManager;
                LevelIDs lvlId = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.levelID;

                // Finishing makes the next level ID available whatever the star count.
                ObscuredBool nextLevelAvailable = pManager.GetLevelBool(lvlId + 1, LevelInfoTokens.Available);
                if (!nextLevelAvailable)
                {
                    pManager.SetLevelBool(lvlId + 1, LevelInfoTokens.Available, true);
                }

                ObscuredInt bestStars = pManager.GetLevelInteger(lvlId, LevelInfoTokens.Stars);
                ObscuredInt currentStars = Singleton<GameLogic>.Instance.starManager.GetNumStars();

                //la nueva puntuación es superior a la que había?
                if (currentStars > bestStars)
                {
                    pManager.SetLevelInteger(lvlId, LevelInfoTokens.Stars, currentStars);
                }

                //completar nivel por primera vez
                ObscuredBool levelCompleted = pManager.GetLevelBool(lvlId, LevelInfoTokens.Completed);
                // Only on the first completion does the card object play its end trigger, and not
                // on the last level; CreateCards must have run before this.
                if (!levelCompleted)
                {
                    if (!Singleton<GameLogic>.Instance.CurrentLevelDescriptor.isLastLevel)
                    {
                        prizeCardsInstance.GetComponentInChildren<Animator>().SetTrigger(cardsEnd_trg);

                    }
                    pManager.SetLevelBool(lvlId, LevelInfoTokens.Completed, true);
                }

                // comprobar si logramos el achievement de derrotar a lo bots
                if (lvlId == LevelIDs.A15 && pManager.GetLevelInteger(lvlId, LevelInfoTokens.Stars) == 3)
                {
                    Singleton<GameLogic>.Instance.achievementManager.boosDefeatedA15 = true;
                }

                if (lvlId == LevelIDs.B15 && pManager.GetLevelInteger(lvlId, LevelInfoTokens.Stars) == 3)
                {
                    Singleton<GameLogic>.Instance.achievementManager.boosDefeatedB15 = true;
                }

                break;
        }

        // Counts past 3 match no case and do nothing.
        mainCount++;
    }

    /// <summary>
    /// Añade el bono
    /// </summary>
    public void AddMoney()
    {
        // OnMainEnter has already advanced mainCount, so 1 pays the balloon bonus, 2 the workers
        // bonus and 3 the tables bonus; 0 and anything above 3 pay nothing.
        switch (mainCount)
        {
            case 1:
                Singleton<GameLogic>.Instance.moneyManager.AddMoney(Singleton<GameLogic>.Instance.GlobalDescriptor.moneyRewards.starBalloonBonus);
                break;
            case 2:
                Singleton<GameLogic>.Instance.moneyManager.AddMoney(Singleton<GameLogic>.Instance.GlobalDescriptor.moneyRewards.starWorkersBonus);
                break;
            case 3:
                Singleton<GameLogic>.Instance.moneyManager.AddMoney(Singleton<GameLogic>.Instance.GlobalDescriptor.moneyRewards.starTablesBonus);
                break;
        }
    }

    public void CreateCards()
    {
        // Called by prize_spawn_state on exit; each call replaces the reference, so the summary
        // step uses the latest instance.
        prizeCardsInstance = Instantiate(prizeCardsPrefab);
    }

    public void PlaySound(AudioClip sound)
    {
        if (asource != null)
            asource.PlayOneShot(sound);
    }
}
