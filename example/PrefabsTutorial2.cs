using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The tutorial pieces after A02, put before each level's own waves. Every level: a "PowerHint" glow (tag PowerHint,
    /// Image and Animator, both off) as child 1 of each power slot, for ActivateSlotHint and the statue hint.
    /// A03: "Tut_A03_Colleague" (a SpawnRandomTower seats a Coffee Express at Tile_2_0), "Tut_A03_Hire" (pointer on the
    /// second tower slot, the HR junior's, ActivateTowerButtonFix; done when one is hired), "Tut_A03_Powers" (the power slots,
    /// hidden at the start, slide in through an ActivateGUIPart; a SpawnTower seats a second HR junior at Tile_3_0).
    /// A04: "Tut_A04_Statue" (statue glow on the first power slot, one hipster in the middle row) with "Popup_A04": its
    /// "PauseObject" (PauseObjectRunner) pauses the game when the hipster is under it and points at the statue slot; a
    /// tap on the slot shows its "hand" and locks the statue; a tap on the PauseObject turns that hipster to stone.
    /// A05: "Hint_A05" (CanvasHintA05) slides from the special-ability button to "A05_hint_dest" at "Tile6_EXP_1" (the
    /// HR junior's desk, Tile_1_2). A06: "Intro_A06" (DeleteOnStartLevel) until the level starts; "Tut_A06_Heal" (an
    /// ActivateSlotHint glows the Heal slot; done when a power is used). A07 (powers Statue and Teleport):
    /// "Tut_A07_Teleport" (pointer and glow on the Teleport slot, an HR junior at Tile_2_4; done when a power is used)
    /// and "Tut_A07_Trap" (a SpawnPower lays a trap at Tile_2_6 in front of a hipster).
    /// </summary>
    public static partial class Prefabs
    {
        static readonly Dictionary<string, GameObject> tutorial2 = new Dictionary<string, GameObject>();

        /// <summary>Called by LevelScene.Build once the HUD is laid out.</summary>
        public static void Tutorial2(string sceneName)
        {
            foreach (PowerSlot slot in Object.FindObjectsOfType<PowerSlot>())
                if (slot.name.StartsWith("PowerSlot"))
                {
                    slot.transform.Find("LockPanel").SetAsLastSibling();
                    GameObject hint = Scenes.UI("PowerHint", slot.transform, typeof(Image), typeof(Animator));
                    hint.tag = Tags.PowerHint.ToString();
                    hint.GetComponent<Image>().enabled = hint.GetComponent<Animator>().enabled = false;
                    hint.transform.SetSiblingIndex(1);
                }
            Transform waves = GameObject.Find("Waves").transform;
            var steps = new List<TutorialWave>();
            switch (sceneName)
            {
                case "A03": TutorialA03(waves, steps); break;
                case "A04": TutorialA04(waves, steps); break;
                case "A05": HintA05(); break;
                case "A06": TutorialA06(waves, steps); break;
                case "A07": TutorialA07(waves, steps); break;
            }
            for (int i = 0; i < steps.Count; i++)
                steps[i].transform.SetSiblingIndex(i);
        }

        /// <summary>The level entries' side of these tutorials: A03 starts without its power slots, A07 gives the
        /// statue and the teleport. The slot counts also tell a finished step which slot pointers to clear.</summary>
        static void Tutorial2Entries(List<LevelEntry> levels)
        {
            foreach (LevelEntry e in levels)
                if (e.levelID == LevelIDs.A03)
                {
                    e.GUIExceptions.noPowerSlots = true;
                    e.maxTowerSlots = 2;
                }
                else if (e.levelID == LevelIDs.A04)
                    e.maxPowerupSlots = 1;
                else if (e.levelID == LevelIDs.A07)
                {
                    e.overridePowerups = e.overrideMaxPowerSlots = true;
                    e.selectedPowerups.Add(PowerDescriptors[(int)PowerupTypes.Statue]);
                    e.selectedPowerups.Add(PowerDescriptors[(int)PowerupTypes.Teleport]);
                    e.maxPowerupSlots = 2;
                }
        }

        static GameObject Piece(string name, System.Type kind)
        {
            if (!tutorial2.TryGetValue(name, out GameObject go) || go == null)
                tutorial2[name] = go = Part(name, null, kind);
            return go;
        }

        static GameObject SpawnTowers(string name, params TowerSpawnEntry[] towers)
        {
            GameObject go = Piece(name, typeof(SpawnRandomTower));
            go.GetComponent<SpawnRandomTower>().spawnTowers = towers;
            return go;
        }

        static TutorialWave Step2(Transform waves, List<TutorialWave> steps, string name, string token)
        {
            TutorialWave t = Step(waves, name, token);
            steps.Add(t);
            return t;
        }

        static void TutorialA03(Transform waves, List<TutorialWave> steps)
        {
            TutorialWave colleague = Step2(waves, steps, "Tut_A03_Colleague", "tut_a03_2");
            colleague.waveDuration = 3f;
            colleague.instantiatePrefabs = new[]
            {
                SpawnTowers("SpawnRandomTower_A03", new TowerSpawnEntry { towerType = TowerTypes.Coffee_Express, tileRow = 2, tileColumn = 0 })
            };

            TutorialWave hire = Step2(waves, steps, "Tut_A03_Hire", "tut_a03_3");
            hire.canvasPointerHandActivation = PointerHandActivation.A03_TowerSlot2;
            hire.towerAmount = 1;
            hire.requiredTowerType = TowerTypes.HR_Junior;
            hire.activationCoffeeHandicap = 50;
            hire.instantiatePrefabs = new[] { Piece("ActivateTowerButtonFix", typeof(ActivateTowerButtonFix)) };

            TutorialWave powers = Step2(waves, steps, "Tut_A03_Powers", "tut_a03_4");
            powers.waveDuration = 3f;
            GameObject spawn = Piece("SpawnTower_A03", typeof(SpawnTower));
            SpawnTower st = spawn.GetComponent<SpawnTower>();
            st.delay = 1f;
            st.tileRow = 3;
            st.tileColumn = 0;
            st.towerType = TowerTypes.HR_Junior;
            GameObject slots = Piece("ActivateGUIPart_PowerSlots", typeof(ActivateGUIPart));
            slots.GetComponent<ActivateGUIPart>().activateGUIPart = GUIPartsActivation.PowerSlots;
            slots.GetComponent<ActivateGUIPart>().childIdx = -1;
            powers.instantiatePrefabs = new[] { slots, spawn };
        }

        /// <summary>A pop-up whose child "PauseObject" waits for a power pick (PauseObjectRunner; its collider, on the
        /// enemies' click layer, is on once a power is picked) beside its "hand".</summary>
        static GameObject RunnerPopup(string name, string token, float delay, Vector3 position)
        {
            if (tutorial2.TryGetValue(name, out GameObject root) && root != null)
                return root;
            tutorial2[name] = root = Part(name, null, typeof(Animator));
            root.transform.position = position;
            Animated(root, PopupController(name));
            GameObject po = Part("PauseObject", root.transform, typeof(PauseObjectRunner), typeof(SpriteRenderer));
            po.layer = EnemyClickLayer;
            po.transform.localPosition = new Vector3(0f, 0f, -10f);
            Box<BoxCollider2D>(po, 2f, 1.5f).enabled = false;
            PauseObjectRunner p = po.GetComponent<PauseObjectRunner>();
            p.delay = delay;
            p.tutorialToken = token;
            p.showTapToContinue = false;
            Part("hand", root.transform, typeof(SpriteRenderer)).transform.localPosition = new Vector3(0.5f, -0.5f, -10f);
            return root;
        }

        static void TutorialA04(Transform waves, List<TutorialWave> steps)
        {
            TutorialWave statue = Step2(waves, steps, "Tut_A04_Statue", string.Empty);
            statue.hintActivation = HintActivation.PowerStatue;
            statue.checkPower = true;
            statue.demageCondition = 2f;
            statue.activationMoneyHandicap = 40;
            statue.enemyTypes = new[] { new EnemyDescriptor { enemyType = EnemyTypes.Basic, cooldown = 0.5f, spawner2 = true } };
            statue.instantiatePrefabs = new[] { RunnerPopup("Popup_A04", "tut_a04_1", 9f, new Vector3(1f, -1f, 0f)) };
        }

        static void HintA05()
        {
            Transform canvas = GameObject.Find("Canvas").transform;
            Scenes.Obj("Tile6_EXP_1", GameObject.Find("Tile_1_2").transform);
            Scenes.UI("A05_hint_dest", canvas);
            GameObject hint = Scenes.UI("Hint_A05", canvas, typeof(Image), typeof(CanvasHintA05));
            hint.GetComponent<Image>().raycastTarget = false;
            ((RectTransform)hint.transform).anchoredPosition = new Vector2(1820f, 100f);
        }

        static void TutorialA06(Transform waves, List<TutorialWave> steps)
        {
            GameObject intro = Scenes.UI("Intro_A06", GameObject.Find("Canvas").transform, typeof(DeleteOnStartLevel));
            Scenes.Label(intro.transform, Singleton<GameLogic>.Instance.textManager.GetString("tut_a06_0"));

            TutorialWave heal = Step2(waves, steps, "Tut_A06_Heal", "tut_a06_1");
            heal.checkPower = true;
            heal.activationMoneyHandicap = 30;
            GameObject glow = Piece("ActivateSlotHint_Heal", typeof(ActivateSlotHint));
            glow.GetComponent<ActivateSlotHint>().activate = true;
            glow.GetComponent<ActivateSlotHint>().powerupType = PowerupTypes.Heal;
            heal.instantiatePrefabs = new[] { glow };
        }

        static void TutorialA07(Transform waves, List<TutorialWave> steps)
        {
            TutorialWave teleport = Step2(waves, steps, "Tut_A07_Teleport", "tut_a07_1");
            teleport.canvasPointerHandActivation = PointerHandActivation.A07_PowerSlot2;
            teleport.checkPower = true;
            teleport.activationMoneyHandicap = 30;
            GameObject glow = Piece("ActivateSlotHint_Teleport", typeof(ActivateSlotHint));
            glow.GetComponent<ActivateSlotHint>().activate = true;
            glow.GetComponent<ActivateSlotHint>().powerupType = PowerupTypes.Teleport;
            teleport.instantiatePrefabs = new[]
            {
                glow, SpawnTowers("SpawnRandomTower_A07", new TowerSpawnEntry { towerType = TowerTypes.HR_Junior, tileRow = 2, tileColumn = 4 })
            };

            TutorialWave trap = Step2(waves, steps, "Tut_A07_Trap", "tut_a07_2");
            trap.waveDuration = 11f;
            trap.enemyTypes = new[] { new EnemyDescriptor { enemyType = EnemyTypes.Basic, cooldown = 0.5f, spawner2 = true } };
            trap.demageCondition = 2f;
            GameObject lay = Piece("SpawnPower_Trap", typeof(SpawnPower));
            lay.GetComponent<SpawnPower>().spawnPowers = new[] { new PowerSpawnEntry { powerupType = PowerupTypes.Trap, tileRow = 2, tileColumn = 6 } };
            trap.instantiatePrefabs = new[] { lay };
        }
    }
}
