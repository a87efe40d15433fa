/*
 * Builds a whole level scene from its name. Build sets the camera's raycast layers, lays out the
 * field, adds the scene managers and generates the waves from the level number. X01 then hands
 * over to TestScene; every other level goes on to the HUD, the tutorial and, for A01, the intro
 * dialogue. The order matters: LevelEncyclopedia, called from Hud, finds the Waves object and the
 * encyclopedia panel by tag and path, so OwnWaves and the panel must come first. Panel and
 * SlotParts create children in a fixed order that the other components read by index. The pause
 * menu prefab is cached in a static field and reused.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Every level scene (A01..A15, B01..B15, X01) from one builder: the field (tiles, tables, spawners, house, coffee
    /// area), the camera, the scene's managers, the level's own waves, the HUD with its tween panels, slots, counters,
    /// pause menu, selection screen and tutorial canvas, and A01's intro dialogue. Names a player taps: TowerSlot0..4,
    /// PowerSlot0..3, Button_Delete, Button_SA, Tile_ROW_COL, enemies (Enemy_Basic(Clone)), towers, Coffee(Clone),
    /// Bill_*(Clone), PauseButton, PauseResumeButton, RestartButton, ExitButton, MusicButton, Button_Continue.
    /// </summary>
    public static class LevelScene
    {
        /// <summary>
        /// These two constants drive the tile loops, the spawner count, the house's box height and
        /// the coffee area's scale.
        /// </summary>
        public const int Rows = 5, Columns = 9;
        /// <summary>
        /// This is the position of tile row 0, column 0; RowPosition puts row r at y = -3 + r, so
        /// row 2 is at y -1.
        /// </summary>
        static readonly Vector3 FieldOrigin = new Vector3(-5f, -3f, 0f);

        /// <summary>
        /// The field and the managers come before the waves, and the waves before the HUD, because
        /// the HUD's encyclopedia step searches for the Waves object.
        /// </summary>
        public static void Build(string sceneName)
        {
            // For example, "A07" gives 7, "B03" gives 18 and "X01" gives 1; this number scales the
            // wave count and size.
            int number = LevelNumber(sceneName);
            Camera cam = Scenes.MainCamera();
            Custom2DRaycaster raycaster = cam.GetComponent<Custom2DRaycaster>();
            // The pickups are swept up under a pressed pointer (over a tower too), so a press does not hit them again.
            raycaster.collectableLayers = 1 << Prefabs.CoffeeLayer;
            // The shift binds tighter than |, so the mask is every layer except the NoRaycast and
            // Coffee bits.
            raycaster.eventMask = ~(1 << Prefabs.NoRaycastLayer | 1 << Prefabs.CoffeeLayer);
            // The 16 by 9 box sits at z 10 on the NoRaycast layer, which the event mask above
            // already excludes.
            GameObject viewport = World("MinViewport", null, new Vector3(0f, 0f, 10f));
            viewport.layer = Prefabs.NoRaycastLayer;
            Prefabs.Box<BoxCollider2D>(viewport, 16f, 9f);
            // The avatar camera exists in the scene but is created disabled.
            Scenes.Obj("AvatarCamera", null, typeof(Camera)).GetComponent<Camera>().enabled = false;

            Field(sceneName, number);
            Scenes.Obj("WaveManager", null, typeof(WaveManager));
            Scenes.Obj("CollectableSpawner", null, typeof(CollectableSpawner));
            Scenes.Obj("LooseGame", null, typeof(LooseGame));
            OwnWaves(sceneName, number);
            // X01 returns right after its waves, so it gets no HUD, no tutorial and no dialogue.
            if (sceneName == "X01")
            {
                TestScene.Build();
                return;
            }
            Hud();
            Prefabs.Tutorial2(sceneName);
            // The dialogue runs last because it looks up an object named Canvas, which exists only
            // once Hud has run.
            if (sceneName == "A01")
                IntroDialogue();
        }

        /// <summary>A01 opens with a dialogue, which CameraManager runs before the zoom: the CEO comes in and talks for a
        /// while (the touch catcher goes when the dialogue ends); the zoom that follows starts the level.</summary>
        static void IntroDialogue()
        {
            // The CEO's spot is parented beside the stages, not under them.
            GameObject stages = OutroScene.Dialogue(GameObject.Find("Canvas").transform);
            // Row 2 at one unit left of the field gives (-6, -1, 0).
            Transform spot = World("Spot_CEO", stages.transform.parent, RowPosition(2, FieldOrigin.x - 1f)).transform;
            GameObject ceo = OutroScene.Character("Intro_CEO");
            // The Create stage advances immediately, and then the Talk stage plays "Talk" for 2
            // before advancing.
            OutroScene.Stage(stages, "Stage_Create", StageType.Create, StageAdvanceType.Immediate).Set(s => { s.characterPrefab = ceo; s.position = spot; });
            OutroScene.Stage(stages, "Stage_Talk", StageType.Talk, StageAdvanceType.Duration).Set(s => { s.triggerName = "Talk"; s.duration = 2f; });
        }

        static int LevelNumber(string sceneName)
        {
            // Everything after the first character must parse as an integer; otherwise int.Parse
            // throws.
            int n = int.Parse(sceneName.Substring(1));
            return sceneName[0] == 'B' ? n + 15 : sceneName[0] == 'X' ? 1 : n;
        }

        /// <summary>
        /// This sets the local position, so it is a world position only when parent is null.
        /// </summary>
        static GameObject World(string name, Transform parent, Vector3 position, params Type[] components)
        {
            GameObject go = Scenes.Obj(name, parent, components);
            go.transform.localPosition = position;
            return go;
        }

        static Vector3 RowPosition(int row, float x)
        {
            return new Vector3(x, FieldOrigin.y + row, 0f);
        }

        // ---- the field ----

        static void Field(string sceneName, int number)
        {
            // The tile parent stands at FieldOrigin, so tile (row, col) lands at world (-5 + col,
            // -3 + row); for example, Tile_2_4 is at (-1, -1).
            GameObject tiles = World("Tiles", null, FieldOrigin, typeof(TileManager));
            for (int row = 0; row < Rows; row++)
                for (int col = 0; col < Columns; col++)
                {
                    GameObject tile = World("Tile_" + row + "_" + col, tiles.transform, new Vector3(col, row, 0f), typeof(TileTaken));
                    tile.tag = Tags.Tile.ToString();
                    tile.layer = Prefabs.TileLayer;
                    // A tile's position is its left edge (TowerShootSExpSpec's range reads it so): its box lies right of it.
                    Prefabs.Box<BoxCollider2D>(tile, 1f, 1f).offset = new Vector2(0.5f, 0f);
                    // Counted from the right: the bosses keep to the columns up to their maxColumnIndex.
                    tile.GetComponent<TileTaken>().columnIndex = Columns - 1 - col;
                }
            // Tables stand at the house end of the outer rows the waves walk (1 and 3); the middle row leads to the house.
            foreach (int row in new[] { 1, Rows - 2 })
            {
                GameObject table = World("Table_" + row, null, RowPosition(row, FieldOrigin.x - 1.5f), typeof(TableTaken));
                table.tag = Tags.Table.ToString();
                Prefabs.Box<BoxCollider2D>(table, 0.8f, 0.8f);
            }
            GameObject spawners = World("Spawners", null, Vector3.zero);
            // One spawner per row stands at x 5.5, one and a half units beyond the last column's
            // edge.
            for (int row = 0; row < Rows; row++)
                World("Spawner" + row, spawners.transform, RowPosition(row, FieldOrigin.x + Columns + 1.5f), typeof(EnemySpawnerField));
            // The house is centred on the middle row at (-7.5, -1); its 5.5-tall box spans all
            // five rows.
            GameObject house = World("House", null, new Vector3(FieldOrigin.x - 2.5f, FieldOrigin.y + (Rows - 1) / 2f, 0f));
            house.tag = Tags.House.ToString();
            Prefabs.Box<BoxCollider2D>(house, 1f, Rows + 0.5f);
            // The right limit is at x 9 and the left one at x -11, each 20 units tall.
            GameObject limits = World("ObjectLimits", null, new Vector3(FieldOrigin.x + Columns + 4f, 0f, 0f), typeof(ObjectLimits));
            limits.layer = Prefabs.NoRaycastLayer;
            Prefabs.Box<BoxCollider2D>(limits, 1f, 20f);
            // Left of the house: takes what flies or walks out that way (the bosses' records, a hipster past the house).
            GameObject left = World("ObjectLimitsLeft", null, new Vector3(FieldOrigin.x - 6f, 0f, 0f), typeof(ObjectLimits));
            left.layer = Prefabs.NoRaycastLayer;
            Prefabs.Box<BoxCollider2D>(left, 1f, 20f);

            // Tile positions run from x -5 to 3 and from y -3 to 1, so the centre is (-1, -1). A
            // scale of 8 by 4 spans exactly that range, one unit behind at z 1.
            GameObject area = World("CoffeeSpawnArea", null, new Vector3(FieldOrigin.x + (Columns - 1) / 2f, FieldOrigin.y + (Rows - 1) / 2f, 1f),
                typeof(SpriteRenderer));
            area.tag = Tags.CoffeeSpawnArea.ToString();
            area.transform.localScale = new Vector3(Columns - 1, Rows - 1, 1f);
            World("CoffeeSpawnBar", null, new Vector3(0f, 5f, 0f));
            World("Coffee_Destination", null, new Vector3(7f, 4f, 0f));
            World("Cash_Destination", null, new Vector3(-7f, 4f, 0f));

        }

        // ---- the level's own waves ----

        static void OwnWaves(string sceneName, int number)
        {
            // The tag is how LevelEncyclopedia finds this object again.
            GameObject waves = Scenes.Obj("Waves", null);
            waves.tag = Tags.Waves.ToString();
            // A01's tutorial waves are created first, so they come before Wave_1 among the
            // children.
            if (sceneName == "A01")
                Prefabs.TutorialA01(waves.transform);
            // For example, levels 1 to 5 get 2 waves, levels 6 to 15 get 3, and levels 16 and up
            // (the B levels) get 4.
            int count = 2 + (number >= 6 ? 1 : 0) + (number >= 16 ? 1 : 0);
            for (int w = 0; w < count; w++)
            {
                var enemies = new List<EnemyDescriptor>();
                // Integer division: on level 9, wave index 2 has 2 + 2 + 2 = 6 enemies.
                int size = 2 + w + number / 4;
                for (int i = 0; i < size; i++)
                {
                    EnemyTypes type = EnemyTypes.Basic;
                    if (number >= 4 && i % 3 == 2) type = EnemyTypes.Runner;
                    if (number >= 8 && i % 4 == 3) type = EnemyTypes.Tough;
                    // Later checks overwrite earlier ones. On level 12, i = 11 becomes Tough (11 %
                    // 4 = 3, 11 % 5 = 1), and i = 14 becomes Toughest; its delay is 1 + 14 * 3 =
                    // 43.
                    if (number >= 12 && i % 5 == 4) type = EnemyTypes.Toughest;
                    enemies.Add(Spawn(type, 1f + i * 3f, i));
                }
                // LevelKinds receives the list after the base composition, so it can still change
                // it before it is copied into the wave.
                Prefabs.LevelKinds(sceneName, w, enemies);
                bool last = w == count - 1;
                Wave wave = Prefabs.WaveParts(Scenes.Obj("Wave_" + (w + 1), waves.transform, typeof(Wave)).GetComponent<Wave>());
                wave.enemyTypes = enemies.ToArray();
                // Only the last wave requires full damage (1) and killAll; earlier waves end at
                // 0.6.
                wave.demageCondition = last ? 1f : 0.6f;
                wave.killAll = last;
                wave.delayIn = w == 0 ? 1f : 2f;
                // Levels 05 and 10 lock the tower slots: the first wave places their workers, once the level has started
                // (and the slot descriptors exist: the Cleaning Lady's takes her in through towerSpawnEvent).
                if (w == 0 && (sceneName.EndsWith("05") || sceneName.EndsWith("10")))
                {
                    // This replaces the array rather than appending to it; LevelEncyclopedia later
                    // appends its token prefabs to these three.
                    wave.instantiatePrefabs = new GameObject[3];
                    for (int row = 1; row <= 3; row++)
                    {
                        SpawnTower st = Engine.NewPrefab("SpawnTower_" + row, typeof(SpawnTower)).GetComponent<SpawnTower>();
                        st.tileRow = row;
                        st.tileColumn = 2;
                        // Rows 1 to 3 in column 2: HR_Junior above and below the Cleaning_Lady in
                        // the middle row, stored at index row - 1.
                        st.towerType = row == 2 ? TowerTypes.Cleaning_Lady : TowerTypes.HR_Junior;
                        wave.instantiatePrefabs[row - 1] = st.gameObject;
                    }
                }
            }
            // The boss waves are added after the numbered waves, and the flag tells B15 apart from
            // A15.
            if (sceneName == "A15" || sceneName == "B15")
                Prefabs.BossWaves(waves.transform, sceneName == "B15");
        }

        /// <summary>An enemy of the type after the delay, at one of the middle rows' spawners (1 to 3).</summary>
        static EnemyDescriptor Spawn(EnemyTypes type, float delay, int i)
        {
            // For i = 0, 1, 2, 3 the rows are 1, 2, 3, 1, and exactly one spawner flag is set.
            int row = 1 + i % 3;
            return new EnemyDescriptor
            {
                enemyType = type, cooldown = delay,
                spawner1 = row == 1, spawner2 = row == 2, spawner3 = row == 3
            };
        }

        // ---- the HUD ----

        /// <summary>A tween panel in its own group with its on-screen (+1) and off-screen (+2) marker siblings; it starts
        /// off screen.</summary>
        static GameObject Panel(Transform canvas, string name, Tags tag, Vector2 on, params Type[] components)
        {
            // Child order is fixed: the panel first, then _On, then _Off, which is what the +1 and
            // +2 siblings rely on.
            GameObject group = Scenes.UI("Group_" + name, canvas);
            GameObject panel = Scenes.UI(name, group.transform, components);
            panel.tag = tag.ToString();
            // Panels above mid-screen slide off upward, all others downward: (960, 1020) gives
            // (960, 1420), and (100, 540) gives (100, 140).
            Vector2 off = on + new Vector2(0f, on.y > 540f ? 400f : -400f);
            ((RectTransform)panel.transform).anchoredPosition = off;
            ((RectTransform)Scenes.UI(name + "_On", group.transform).transform).anchoredPosition = on;
            ((RectTransform)Scenes.UI(name + "_Off", group.transform).transform).anchoredPosition = off;
            return panel;
        }

        /// <summary>A hint glow or pointer that CameraManager switches on and off (Animator and Image, both off).</summary>
        static GameObject Hint(string name, Transform parent)
        {
            GameObject h = Scenes.UI(name, parent, typeof(Image), typeof(Animator));
            h.GetComponent<Image>().enabled = false;
            h.GetComponent<Animator>().enabled = false;
            return h;
        }

        /// <summary>A slot's children as TowerButton/PowerSlot and the hints expect them: price text, lock panel with
        /// progress and insufficient-coffee panels, and the hint pointer as child 2's first child.</summary>
        static void SlotParts(GameObject slot, string priceName)
        {
            // The creation order makes the price label child 0, LockPanel child 1 and HintHolder
            // child 2, as the slot's readers expect.
            Scenes.Label(slot.transform, "", priceName);
            GameObject lockPanel = Scenes.UI("LockPanel", slot.transform, typeof(Image));
            Scenes.UI("ProgressPanel", lockPanel.transform, typeof(Image));
            Scenes.UI("InsufficientCofeePanel", lockPanel.transform, typeof(Image)).SetActive(false);
            // Both the lock panel and its insufficient-coffee panel start hidden.
            lockPanel.SetActive(false);
            Hint("Pointer", Scenes.UI("HintHolder", slot.transform).transform);
        }

        static PowerSlot PowerButton(string name, Transform parent, int index)
        {
            GameObject slot = Scenes.UI(name, parent, typeof(Image), typeof(Button), typeof(PowerSlot));
            slot.tag = Tags.PowerupButton.ToString();
            SlotParts(slot, "PowerSlotPriceText");
            PowerSlot ps = slot.GetComponent<PowerSlot>();
            ps.index = index;
            // The slot reacts on pointer down through this trigger, not through the Button's
            // click.
            PointerDownTrigger.Wire(slot, ps.OnPointerDown);
            return ps;
        }

        /// <summary>The delete and special-ability slots carry their own power descriptor as a child.</summary>
        static void FixedPower(Transform canvas, string panelName, Tags tag, string buttonName, int index, PowerupTypes type,
            string descriptorName, Vector2 on)
        {
            // Indexes 10 and 11 keep these two slots apart from PowerSlot0 to 3.
            GameObject panel = Panel(canvas, panelName, tag, on, typeof(AudioSource));
            PowerSlot slot = PowerButton(buttonName, panel.transform, index);
            slot.tag = Tags.Untagged.ToString(); // not one of the power slots the selection screen fills
            // Prefabs.PowerDescriptors must be ordered by PowerupTypes value, because the enum's
            // integer picks the entry.
            PowerupDescriptor source = Prefabs.PowerDescriptors[(int)type].GetComponent<PowerupDescriptor>();
            PowerupDescriptor pd = Scenes.Obj(descriptorName, slot.transform, typeof(PowerupDescriptor)).GetComponent<PowerupDescriptor>();
            pd.powerupType = type;
            pd.availableOnStart = true;
            pd.price = source.price;
            pd.cooldown = source.cooldown;
            pd.targetLayer = source.targetLayer;
            pd.UIImage = source.UIImage;
            pd.PowerName = source.PowerName;
            pd.PowerDescription = source.PowerDescription;
            pd.selectPrefab = source.selectPrefab;
            pd.PowerupDragIcon = source.PowerupDragIcon;
            // The slot uses its own child descriptor, a field-by-field copy of the shared one with
            // availableOnStart set.
            slot.powerup = pd;
            Hint("Glow", panel.transform);
            Hint("Pointer", Scenes.UI("PointerHolder", panel.transform).transform);
        }

        static void Hud()
        {
            GameObject canvasGo = Scenes.Canvas();
            Transform canvas = canvasGo.transform;

            GameObject towers = Panel(canvas, "Canvas_Slots_Towers", Tags.UI_Tween_Towers, new Vector2(100f, 540f), typeof(AudioSource));
            for (int i = 0; i < 5; i++)
            {
                GameObject slot = Scenes.UI("TowerSlot" + i, towers.transform, typeof(Image), typeof(Button), typeof(TowerButton));
                slot.tag = Tags.TowerButton.ToString();
                ((RectTransform)slot.transform).anchoredPosition = new Vector2(0f, 200f - i * 100f);
                SlotParts(slot, "TowerSlotPriceText");
                TowerButton tb = slot.GetComponent<TowerButton>();
                tb.index = i;
                PointerDownTrigger.Wire(slot, tb.OnPointerDown);
            }
            GameObject powers = Panel(canvas, "Canvas_Slots_Powers", Tags.UI_Tween_Powers, new Vector2(1820f, 540f), typeof(AudioSource));
            for (int i = 0; i < 4; i++)
                PowerButton("PowerSlot" + i, powers.transform, i);
            FixedPower(canvas, "Canvas_Delete", Tags.UI_Tween_Delete, "Button_Delete", 10, PowerupTypes.Delete, "PowerupDeleteDescriptor", new Vector2(1820f, 200f));
            FixedPower(canvas, "Canvas_SA", Tags.UI_Tween_SA, "Button_SA", 11, PowerupTypes.Special, "PowerupSpecialDescriptor", new Vector2(1820f, 100f));

            GameObject coffee = Panel(canvas, "Canvas_Counter_Coffee", Tags.UI_Tween_Coffee, new Vector2(1700f, 1020f));
            Scenes.UI("CoffeeCount", coffee.transform, typeof(Text), typeof(MoneyLabel));
            GameObject cash = Panel(canvas, "Canvas_Counter_Cash", Tags.UI_Tween_Cash, new Vector2(1400f, 1020f));
            Scenes.UI("CashCount", cash.transform, typeof(Text), typeof(CashCounter));

            GameObject pause = Panel(canvas, "Canvas_Pause", Tags.UI_Tween_Pause, new Vector2(60f, 1020f));
            GameObject pauseButton = Scenes.UI("PauseButton", pause.transform, typeof(Image), typeof(PauseButton), typeof(ButtonAudio), typeof(AudioSource));
            // PauseMenu is cached, so every call returns the same prefab while it exists.
            pauseButton.GetComponent<PauseButton>().pauseMenuPrefab = PauseMenu();
            pauseButton.GetComponent<ButtonAudio>().s = Scenes.SoundPrefab("ButtonSound");
            GameObject level = Panel(canvas, "Canvas_Level", Tags.UI_Tween_Level, new Vector2(960f, 1020f));
            Scenes.UI("LevelInfo", level.transform, typeof(Text), typeof(LevelInfo));
            // LevelEncyclopedia.Build, called below, finds this panel by the path
            // Group_Canvas_Button_Enc/Canvas_Button_Enc.
            GameObject enc = Panel(canvas, "Canvas_Button_Enc", Tags.UI_Tween_Button_Enc, new Vector2(200f, 1020f));
            Hint("Glow", enc.transform);
            Hint("Pointer", Scenes.UI("PointerHolder", enc.transform).transform);
            GameObject progress = Panel(canvas, "Canvas_Progress", Tags.UI_Tween_Progress, new Vector2(960f, 60f), typeof(ProgressTool));
            progress.GetComponent<ProgressTool>().bar = Scenes.UI("ProgressBar", progress.transform, typeof(Image)).GetComponent<Image>();
            progress.GetComponent<ProgressTool>().bar.fillAmount = 0f;
            GameObject boss = Panel(canvas, "Canvas_Boss", Tags.UI_Tween_Boss, new Vector2(960f, 60f));
            Scenes.UI("BossBar", boss.transform, typeof(Image));
            Panel(canvas, "UI_Tween_EndTap", Tags.UI_Tween_EndTap, new Vector2(960f, 300f), typeof(Text));

            SelectionScreen(canvas);
            LevelEncyclopedia.Build(canvas);
            // Camera.main is read before LevelBinoculars creates its own camera tagged MainCamera,
            // so the level canvas gets the scene camera; without the binoculars upgrade the call
            // returns at once.
            LevelBinoculars.Build(canvas, Camera.main);
            Scenes.UI("Counter_Cash_End_Prize", canvas);
            Scenes.UI("Counter_Cash_Dest_Prize", canvas);

            GameObject tutorial = Scenes.UI("Canvas_Tutorial", canvas, typeof(CanvasTutorialGroup));
            CanvasTutorialGroup ctg = tutorial.GetComponent<CanvasTutorialGroup>();
            ctg.tutorialObject = Scenes.Label(tutorial.transform, "", "TutorialText").gameObject;
            ctg.continueObject = Scenes.UI("Continue", tutorial.transform);
            Scenes.Label(ctg.continueObject.transform, "");

            GameObject help = Scenes.UI("CanvasHelp", canvas, typeof(CanvasHelp));
            Scenes.Label(help.transform, "");
            CanvasHelp ch = help.GetComponent<CanvasHelp>();
            // These are text keys, shown for the set duration of 2.
            ch.towerLackCoffee = "help_tower_lack_coffee";
            ch.towerLackTime = "help_tower_lack_time";
            ch.bonusAttackLackMoney = "help_bonus_lack_money";
            ch.powerLackMoney = "help_power_lack_money";
            ch.powerLackTime = "help_power_lack_time";
            ch.duration = 2f;

            GameObject black = Scenes.UI("Canvas_Black_Screen", canvas, typeof(Image), typeof(CanvasBlackScreen));
            // The black screen starts fully transparent and takes no raycasts, so it blocks no
            // taps.
            black.GetComponent<Image>().color = Color.clear;
            black.GetComponent<Image>().raycastTarget = false;
        }

        /// <summary>UI_Tween_SS (SelectionScreen below it) and UI_Tween_SS_Continue; no selectors yet: the levels never
        /// offer more towers or powers than slots.</summary>
        static void SelectionScreen(Transform canvas)
        {
            GameObject ss = Panel(canvas, "UI_Tween_SS", Tags.UI_Tween_SS, new Vector2(960f, 540f), typeof(AudioSource));
            Scenes.UI("Canvas_SelectionScreen", ss.transform, typeof(SelectionScreen));
            Scenes.UI("SelectionScreen_Avatar", canvas);
            GameObject cont = Panel(canvas, "UI_Tween_SS_Continue", Tags.UI_Tween_SS_Continue, new Vector2(960f, 100f), typeof(SelectScreenContinue));
            SelectScreenContinue sc = cont.GetComponent<SelectScreenContinue>();
            Button b = Scenes.Button("Button_Continue", cont.transform, "Continue");
            b.gameObject.AddComponent<Animator>();
            // The click is routed to the continue component's OnPointerDown handler.
            b.onClick.AddListener(sc.OnPointerDown);
            sc.lockButton = Scenes.UI("Lock", cont.transform, typeof(Image));
            LevelSelection.Build(ss, sc);
        }

        /// <summary>The pause menu: black screen, then the small window (child 1) with its on-screen (2) and off-screen (3)
        /// markers; the resume button sits three levels below the menu's root.</summary>
        static GameObject pauseMenu;

        static GameObject PauseMenu()
        {
            // Unity's overloaded null check also treats a destroyed prefab as null, so a destroyed
            // menu is rebuilt.
            if (pauseMenu != null)
                return pauseMenu;
            // The cache is set as soon as the root exists, before its children are added.
            GameObject menu = pauseMenu = Scenes.UIPrefab("PauseMenu");
            // The black screen is child 0; the window and the Pause_On and Pause_Off markers
            // follow in that order.
            GameObject black = Scenes.UI("CanvasBlackScreen", menu.transform, typeof(Image), typeof(CanvasBlackScreen));
            black.GetComponent<Image>().color = Color.clear;
            black.GetComponent<Image>().raycastTarget = false;
            GameObject window = Scenes.UI("UI_Tween_Pause_Small", menu.transform);
            window.tag = Tags.UI_Tween_Pause_Small.ToString();
            ((RectTransform)window.transform).anchoredPosition = new Vector2(0f, 1200f);
            ((RectTransform)Scenes.UI("Pause_On", menu.transform).transform).anchoredPosition = Vector2.zero;
            ((RectTransform)Scenes.UI("Pause_Off", menu.transform).transform).anchoredPosition = new Vector2(0f, 1200f);
            GameObject panel = Scenes.UI("Panel", window.transform);
            // The resume button lies under Panel, under the window, under the menu root: three
            // levels down.
            GameObject resume = Scenes.UI("PauseResumeButton", panel.transform, typeof(Image), typeof(PauseResumeButton), typeof(ButtonAudio), typeof(AudioSource));
            resume.GetComponent<ButtonAudio>().s = Scenes.SoundPrefab("ButtonSound");
            Button r = Scenes.Button("RestartButton", panel.transform, "Restart");
            LevelButton rl = r.gameObject.AddComponent<LevelButton>();
            // Restart reloads through restart = true, while Exit names the "_MAP" scene instead.
            rl.restart = true;
            r.onClick.AddListener(rl.OnButtonClicked);
            Button x = Scenes.Button("ExitButton", panel.transform, "Exit");
            LevelButton xl = x.gameObject.AddComponent<LevelButton>();
            xl.sceneName = "_MAP";
            x.onClick.AddListener(xl.OnButtonClicked);
            Button m = Scenes.Button("MusicButton", panel.transform, "Music");
            // The MusicButton component is added and its OnClick is wired in one step.
            m.onClick.AddListener(m.gameObject.AddComponent<MusicButton>().OnClick);
            return menu;
        }
    }
}
