/*
 * Builds the shared waves that wrap every level's own waves, and the table of level entries.
 * BuildCommonWaves makes each wave through CommonWave, gives most of them a fixed length with
 * Timed, hangs on them the prefabs they spawn (congratulation, prize pack, reward window, final
 * triggers, fade-in) and stores the filled set in commonWaves. PrizePack chains three animated
 * prefabs: the pack's clip creates the CEO, and the CEO's controller leads on to the cards.
 * LevelEntries makes one entry per LevelIDs value, sets A01's tutorial limits and each level's
 * first-win prize, then lets PowerKindPrizes and Tutorial2Entries edit the same entries before
 * returning them. It indexes TowerDescriptors and PowerDescriptors, so those arrays must be filled
 * before it runs.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The common waves WaveManager adds around a level's own waves (start, progress, invasion, kill all, the win
    /// show with its prize pack, CEO, cards and reward window, the final triggers, the loading fade and the load of the
    /// map or outro), and one LevelEntry per LevelIDs.
    /// </summary>
    public static partial class Prefabs
    {
        /// <summary>A wave that ends after some seconds (its damage condition is out of reach without enemies).</summary>
        static T Timed<T>(T w, float seconds) where T : Wave
        {
            w.demageCondition = 1f;
            // The duration is what ends such a wave; for example, Timed(w, 2f) gives a two-second
            // wave, as used for the invasion and congratulation waves below.
            w.waveDuration = seconds;
            return w;
        }

        /// <summary>
        /// Adds a component of kind T to a new root part and runs it through WaveParts. It returns
        /// the component rather than the GameObject, so callers can chain Timed and set wave fields
        /// before taking .gameObject.
        /// </summary>
        static T CommonWave<T>(string name) where T : Wave
        {
            return WaveParts(Part(name, null, typeof(T)).GetComponent<T>());
        }

        /// <summary>
        /// Fills each slot of the CommonWaves object it is given, then publishes that same object
        /// as commonWaves at the end.
        /// </summary>
        static void BuildCommonWaves(GlobalDescriptor.CommonWaves c)
        {
            c.startLevel = Timed(CommonWave<Wave>("Wave_StartLevel"), 1f).gameObject;
            // The progress and kill-all waves skip Timed, so how they end is left to their own
            // wave kind and the settings WaveParts gives them.
            c.levelProgress = CommonWave<Wave>("Wave_LevelProgress").gameObject;
            c.hipsterInvasion = Timed(CommonWave<Wave>("Wave_HipsterInvasion"), 2f).gameObject;
            KillAllEnemiesWave killAll = CommonWave<KillAllEnemiesWave>("Wave_KillAll");
            // Half a second passes after the last enemy is gone before the next common wave
            // starts.
            killAll.delayOut = 0.5f;
            c.killAll = killAll.gameObject;

            Wave congratulations = Timed(CommonWave<Wave>("Wave_Congratulations"), 2f);
            congratulations.instantiatePrefabs = new[] { Part("Congratulation", null, typeof(Congratulation)) };
            c.congratulations = congratulations.gameObject;

            TutorialWave tap = CommonWave<TutorialWave>("Wave_TapToContinue");
            // There is no waveDuration here: with touch input on, this wave waits for the player's
            // tap. It shows the EndTap part, and the prize wave's deactivateGUIPart hides the same
            // part again, so the two must stay paired.
            tap.demageCondition = 1f;
            tap.hasTouchInput = true;
            tap.activateGUIPart = GUIPartsActivation.EndTap;
            c.tapToContinue = tap.gameObject;

            TutorialWave prize = Timed(CommonWave<TutorialWave>("Wave_ShowPrize"), 5f);
            prize.deactivateGUIPart = GUIPartsActivation.EndTap;
            // PrizePack builds a new pack, CEO and cards chain, and this is its one caller.
            prize.instantiatePrefabs = new[] { PrizePack() };
            c.showPrize = prize.gameObject;

            Wave reward = Timed(CommonWave<Wave>("Wave_Reward"), 3f);
            reward.instantiatePrefabs = new[] { RewardWindow() };
            c.reward = reward.gameObject;

            c.final = Timed(CommonWave<Wave>("Wave_Final"), 1f).gameObject;
            // A 0.2 s wave whose only work is spawning the final-trigger and achievement prefabs.
            Wave triggers = Timed(CommonWave<Wave>("Wave_SetTriggers"), 0.2f);
            triggers.instantiatePrefabs = new[] { Part("SetFinalTriggers", null, typeof(SetFinalTriggers)),
                Part("UpdateAcheivements", null, typeof(UpdateAcheivements)) };
            c.setTriggers = triggers.gameObject;
            Wave loading = Timed(CommonWave<Wave>("Wave_ShowLoading"), 1.2f);
            // Reads the fade-in prefab from target's global descriptor, so that descriptor must be
            // assigned before this method runs.
            loading.instantiatePrefabs = new[] { target.globalDescriptor.fadeInPrefab };
            c.showLoading = loading.gameObject;
            // TutorialWave.Activate loads the map or the outro by these clone names.
            c.loadLevel = CommonWave<TutorialWave>("Wave_LoadLevel").gameObject;
            c.loadOutro = CommonWave<TutorialWave>("Wave_LoadOutro").gameObject;
            // Publishes the same CommonWaves object that was filled above.
            commonWaves = c;
        }

        /// <summary>The prize pack: its animation calls CreateCEO; the CEO's animator runs the star steps
        /// (prize_ceo_main_state), pays the star bonuses (AddMoney) and brings the cards (prize_spawn_state).</summary>
        static GameObject PrizePack()
        {
            // The Cards clip fires its three fill events at 0.3, 0.6 and 0.9 s of 1.5 s, then
            // idles. CardsEnd can be reached from any state through its trigger, and nothing leads
            // out of it.
            var cards = new AnimController("PrizeCards");
            cards.State("Cards", 1.5f).Event(0.3f, "FillBoxBalloons").Event(0.6f, "FillBoxWorkers").Event(0.9f, "FillBoxTables");
            cards.State("CardsIdle", 1f, loop: true);
            cards.State("CardsEnd", 1f, loop: true);
            cards.Transition("Cards", "CardsIdle").ExitTime();
            cards.AnyState("CardsEnd").Trigger("Trigger_CardsEnd");
            GameObject cardsPrefab = Part("PrizeCards", null, typeof(PrizeCardsEvents), typeof(Animator), typeof(AudioSource));
            Animated(cardsPrefab, cards);
            PrizeCardsEvents pce = cardsPrefab.GetComponent<PrizeCardsEvents>();
            pce.yesPrefab = Effect("Card_Yes");
            pce.noPrefab = Effect("Card_No");
            // The box positions are children of the cards prefab, so they move with it wherever it
            // is spawned.
            pce.boxBalloonPosition = Part("Box_Balloon", cardsPrefab.transform);
            pce.boxWorkersPosition = Part("Box_Workers", cardsPrefab.transform);
            pce.boxTablesPosition = Part("Box_Tables", cardsPrefab.transform);

            // Spawn plays once and exits to the looping Main. ShowHappy and ShowAngry play a 0.8 s
            // clip that returns to Main, with AddMoney at its midpoint for Happy. ShowSummary
            // leads to Summary, which has no way out.
            var ceo = new AnimController("PrizeCeo");
            ceo.State("Spawn", 0.6f).Behaviour<prize_spawn_state>();
            ceo.State("Main", 0.2f, loop: true).Behaviour<prize_ceo_main_state>();
            ceo.State("Happy", 0.8f).Event(0.4f, "AddMoney");
            ceo.State("Angry", 0.8f);
            ceo.State("Summary", 1f, loop: true);
            ceo.Transition("Spawn", "Main").ExitTime();
            ceo.Transition("Main", "Happy").Trigger("ShowHappy");
            ceo.Transition("Main", "Angry").Trigger("ShowAngry");
            ceo.Transition("Main", "Summary").Trigger("ShowSummary");
            ceo.Transition("Happy", "Main").ExitTime();
            ceo.Transition("Angry", "Main").ExitTime();
            // The CEO prefab is an empty root. The animated model with the event handler is its
            // child, and the root is what PrizePackEvents receives.
            GameObject ceoPrefab = Part("Prize_CEO", null);
            GameObject ceoModel = Part("PRIZE_T_Ceo_02", ceoPrefab.transform, typeof(PrizeCeoEvents), typeof(Animator), typeof(AudioSource));
            Animated(ceoModel, ceo);
            PrizeCeoEvents pe = ceoModel.GetComponent<PrizeCeoEvents>();
            pe.prizeBalloonPrefab = Effect("Prize_Star_Balloon");
            pe.prizeWorkersPrefab = Effect("Prize_Star_Workers");
            pe.prizeTablesPrefab = Effect("Prize_Star_Tables");
            pe.prizeCardsPrefab = cardsPrefab;

            var pack = new AnimController("PrizePack");
            // CreateCEO fires halfway through the one-second Open clip, after which Opened loops.
            pack.State("Open", 1f).Event(0.5f, "CreateCEO");
            pack.State("Opened", 1f, loop: true);
            pack.Transition("Open", "Opened").ExitTime();
            GameObject packPrefab = Part("PrizePack", null, typeof(PrizePackEvents), typeof(Animator), typeof(AudioSource));
            Animated(packPrefab, pack);
            packPrefab.GetComponent<PrizePackEvents>().ceoPrefab = ceoPrefab;
            return packPrefab;
        }

        /// <summary>The reward window: its animation shows type, name and description, and the last one unlocks.</summary>
        static GameObject RewardWindow()
        {
            var c = new AnimController("PrizeReward");
            // The three show events come at 0.3, 0.6 and 0.9 s of the 1.5 s Show clip.
            c.State("Show", 1.5f).Event(0.3f, "ShowRewardType").Event(0.6f, "ShowRewardName").Event(0.9f, "ShowRewardDescription");
            c.State("Shown", 1f, loop: true);
            c.Transition("Show", "Shown").ExitTime();
            GameObject w = Scenes.UIPrefab("PrizeReward", typeof(PrizeRewardEvents), typeof(Animator), typeof(AudioSource));
            Animated(w, c);
            PrizeRewardEvents r = w.GetComponent<PrizeRewardEvents>();
            // The labels start empty and disabled, so they appear only as the Show clip's events
            // bring them up.
            r.prizeType = Scenes.Label(w.transform, "", "PrizeType");
            r.prizeName = Scenes.Label(w.transform, "", "PrizeName");
            r.prizeDesc = Scenes.Label(w.transform, "", "PrizeDesc");
            r.prizeType.enabled = r.prizeName.enabled = r.prizeDesc.enabled = false;
            r.photo1 = Part("Photo1", w.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            r.photo2 = Part("Photo2", w.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            r.photo3 = Part("Photo3", w.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            return w;
        }

        /// <summary>
        /// Builds a new descriptor on each call, with text keys taken from the token name. For
        /// example, Upgrade_Coffee_50 gives "upgrade_Upgrade_Coffee_50_name" and
        /// "upgrade_Upgrade_Coffee_50_desc".
        /// </summary>
        static GameObject Upgrade(TokenTypes token)
        {
            GameObject u = Part("Upgrade_" + token, null, typeof(UpgradeDescriptor));
            UpgradeDescriptor d = u.GetComponent<UpgradeDescriptor>();
            d.token = token;
            d.UpgradeName = "upgrade_" + token + "_name";
            d.UpgradeDescription = "upgrade_" + token + "_desc";
            d.photo1 = d.photo2 = d.photo3 = Blank.Sprite(token + "_photo");
            return u;
        }

        /// <summary>One entry per LevelIDs. A01 is the tutorial with one fixed slot; the others take the profile's
        /// towers and powers. First wins hand out the next worker, power, special or upgrade, so that A01 to B15 give
        /// every one: the encyclopedia after A07 (A08's tutorial opens it), the binoculars after A11 (A12's tutorial),
        /// a fifth worker after A10 (the selection screen's choice from A11 on), the second power slot after the first; B15,
        /// the last level, shows no reward.</summary>
        static LevelEntry[] LevelEntries()
        {
            // Entries are added in the enum's declared order, one per value.
            var list = new List<LevelEntry>();
            foreach (LevelIDs id in Enum.GetValues(typeof(LevelIDs)))
            {
                // The level number drops the first letter of the id name. For example, "A07"
                // becomes "07", then 7, then "7". Any LevelIDs name not shaped as one letter plus
                // digits makes int.Parse throw a FormatException.
                string name = id.ToString();
                var e = new LevelEntry
                {
                    levelID = id,
                    levelNumber = int.Parse(name.Substring(1)).ToString(),
                    isLastLevel = id == LevelIDs.B15,
                    coffePrefab = CoffeeDrop,
                    coffeSpawnerCooldown = 6f,
                    coffeSpawnerBias = 2f,
                    taskCoffeAmount = 100,
                    preselectedTowers = new TowerTypes[0],
                    levelMusicClipInit = Blank.Clip(name + "_music_init", 5f),
                    levelMusicClipStart = Blank.Clip(name + "_music", 60f),
                    levelAmbientClipStart = Blank.Clip(name + "_ambient", 30f)
                };
                Binoculars(e);
                if (id == LevelIDs.A01)
                {
                    // A01 overrides the profile: one tower slot holding only the HR junior, and no
                    // power slots. It starts with 70 coffee; hiring the 30-coffee junior in the
                    // first tutorial step leaves 40, below the 60 the coffee step waits for.
                    e.overrideTowers = e.overrideMaxTowerSlots = true;
                    e.selectedTowers.Add(TowerDescriptors[(int)TowerTypes.HR_Junior]);
                    e.maxTowerSlots = 1;
                    e.overridePowerups = e.overrideMaxPowerSlots = true;
                    e.maxPowerupSlots = 0;
                    e.GUIExceptions.noPowerSlots = e.GUIExceptions.noDeleteButton = e.GUIExceptions.noSpecialAbilityButton = true;
                    e.GUIExceptions.noCoffeeCounter = true;  // the tutorial's coffee step slides it in
                    e.initialCoffeAmount = 70;
                    // Only A01 sets its reward token here. Its switch case sets just prizeTower,
                    // so this token stays.
                    e.rewardTokens = new[] { TokenTypes.Tower_HR_Junior };
                }
                // Each case sets one first-win prize. Cases that also assign rewardTokens replace
                // the empty default. B15 has no case, so it gets no prize here.
                switch (id)
                {
                    case LevelIDs.A01: e.prizeTower = TowerDescriptors[(int)TowerTypes.Coffee_Express]; break;
                    case LevelIDs.A02: e.prizePower = PowerDescriptors[(int)PowerupTypes.Statue]; break;
                    case LevelIDs.A03: e.prizeTower = TowerDescriptors[(int)TowerTypes.Cleaning_Lady]; break;
                    case LevelIDs.A04: e.prizePower = PowerDescriptors[(int)PowerupTypes.Heal]; break;
                    case LevelIDs.A05: e.prizeSA = TowerDescriptors[(int)TowerTypes.HR_Junior]; break;
                    case LevelIDs.A06: e.prizeUpgrade = Upgrade(TokenTypes.Upgrade_Coffee_50); break;
                    case LevelIDs.A07:
                        e.prizeTower = TowerDescriptors[(int)TowerTypes.Guard];
                        e.rewardTokens = new[] { TokenTypes.Upgrade_Encyclopedia };
                        break;
                    case LevelIDs.A08: e.prizeUpgrade = Upgrade(TokenTypes.Upgrade_Power_Slot_1); break;
                    case LevelIDs.A09: e.prizeSA = TowerDescriptors[(int)TowerTypes.Coffee_Express]; break;
                    case LevelIDs.A10:
                        e.prizeUpgrade = Upgrade(TokenTypes.Upgrade_Coffee_100);
                        e.rewardTokens = new[] { TokenTypes.Tower_HR_Manager };
                        break;
                    case LevelIDs.A11:
                        e.prizeSA = TowerDescriptors[(int)TowerTypes.Cleaning_Lady];
                        e.rewardTokens = new[] { TokenTypes.Upgrade_Binoculars };
                        break;
                    case LevelIDs.A12: e.prizeUpgrade = Upgrade(TokenTypes.Upgrade_Tower_Slot); break;
                    case LevelIDs.A13: e.prizeSA = TowerDescriptors[(int)TowerTypes.Guard]; break;
                    // A14 sets only a reward token here, with no prize field.
                    case LevelIDs.A14: e.rewardTokens = new[] { TokenTypes.Powerup_Delete }; break;
                    case LevelIDs.A15: e.prizeTower = TowerDescriptors[(int)TowerTypes.HR_Senior]; break;
                    case LevelIDs.B01: e.prizeSA = TowerDescriptors[(int)TowerTypes.HR_Manager]; break;
                    case LevelIDs.B02: e.prizeTower = TowerDescriptors[(int)TowerTypes.Logistics_Junior]; break;
                    case LevelIDs.B03: e.prizePower = PowerDescriptors[(int)PowerupTypes.Special]; break;
                    case LevelIDs.B04: e.prizeSA = TowerDescriptors[(int)TowerTypes.HR_Senior]; break;
                    case LevelIDs.B05: e.prizeTower = TowerDescriptors[(int)TowerTypes.Logistics_Manager]; break;
                    case LevelIDs.B06: e.prizeUpgrade = Upgrade(TokenTypes.Upgrade_Power_Slot_2); break;
                    case LevelIDs.B07: e.prizeSA = TowerDescriptors[(int)TowerTypes.Logistics_Junior]; break;
                    case LevelIDs.B08: e.prizeTower = TowerDescriptors[(int)TowerTypes.Mobile_PR_Specialist]; break;
                    case LevelIDs.B09: e.prizeSA = TowerDescriptors[(int)TowerTypes.Logistics_Manager]; break;
                    case LevelIDs.B10: e.prizeTower = TowerDescriptors[(int)TowerTypes.Logistics_Senior]; break;
                    case LevelIDs.B11: e.prizeSA = TowerDescriptors[(int)TowerTypes.Mobile_PR_Specialist]; break;
                    case LevelIDs.B12: e.prizeTower = TowerDescriptors[(int)TowerTypes.Super_Coffee_Express]; break;
                    case LevelIDs.B13:
                        e.prizeSA = TowerDescriptors[(int)TowerTypes.Logistics_Senior];
                        e.rewardTokens = new[] { TokenTypes.Tower_Super_Coffee_Express_SA };
                        break;
                    case LevelIDs.B14:
                        e.prizeTower = TowerDescriptors[(int)TowerTypes.CEO];
                        e.rewardTokens = new[] { TokenTypes.Tower_CEO_SA };
                        break;
                }
                list.Add(e);
            }
            // Both helpers change the entries in the list in place. LevelEntry is a class, since
            // Tutorial2Entries assigns fields through its foreach variable. Tutorial2Entries adds
            // to A07's selectedPowerups, so that collection must already exist on a new entry.
            PowerKindPrizes(list);
            Tutorial2Entries(list);
            // Copies the finished list into the array that is returned.
            return list.ToArray();
        }
    }
}
