/*
 * Builds the map scene and the encyclopedia prefab in code. MapScene.Build lays out the cameras,
 * the map with one Node per level ID except X01, the menu buttons and the encyclopedia button.
 * That button's prefab comes from Encyclopedia.Prefab, and Encyclopedia.Place then adds the
 * markers. Node links each level to the node built just before it. Prefab reads GameLogic's three
 * descriptor databases, turns every prefab that carries a descriptor into a numbered entry through
 * Entries, and builds one Tape per category with its bar button. Enemies first merges the enemy
 * descriptor and enemy databases index by index.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The map scene: camera with "MinViewport" and "AvatarCamera", the canvas with "Map" (MapManager, AudioSource)
    /// holding a node per level (district, cup, three stars, link to the previous level), the back, stop-recording,
    /// encyclopedia, cheat, level-skipper, platform-achievements and test-scene (hold) buttons, and the encyclopedia's place ("Canvas_Encyclopedia").
    /// </summary>
    public static class MapScene
    {
        public static void Build()
        {
            Scenes.MainCamera();
            Scenes.Obj("MinViewport", null, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(20f, 10f);
            GameObject avatarCam = Scenes.Obj("AvatarCamera", null, typeof(Camera));
            avatarCam.transform.position = new Vector3(1000f, 0f, -100f);
            // The avatar camera is disabled, so it renders nothing until something enables it.
            avatarCam.GetComponent<Camera>().enabled = false;

            GameObject canvas = Scenes.Canvas();
            GameObject map = Scenes.UI("Map", canvas.transform, typeof(MapManager), typeof(AudioSource));
            MapManager manager = map.GetComponent<MapManager>();
            // previous starts null, so the first node built has no previousLevel, and each Node
            // result becomes the next node's link. Skipping X01 leaves the chain whole: the level
            // after X01 links to the one built before it.
            MapLevelButton previous = null;
            foreach (LevelIDs id in Enum.GetValues(typeof(LevelIDs)))
                if (id != LevelIDs.X01)
                    previous = Node(id, map.transform, previous);

            BackButton back = Scenes.Button("Button_Back", canvas.transform, "Back").gameObject.AddComponent<BackButton>();
            back.GetComponent<Button>().onClick.AddListener(back.OnClick);
            manager.buttonStopRec = Scenes.Button("Button_StopRec", canvas.transform, "Stop recording", manager.StopRecording).gameObject;

            CheatButton cheat = Scenes.Button("Button_Cheat", canvas.transform, "Cheat").gameObject.AddComponent<CheatButton>();
            // An empty array, not null, so CheatButton has no prefabs to use.
            cheat.cheatPrefabs = new GameObject[0];
            cheat.GetComponent<Button>().onClick.AddListener(cheat.Cheat);
            LevelSkipper skipper = Scenes.Button("Button_LevelSkipper", canvas.transform, "Skip levels").gameObject.AddComponent<LevelSkipper>();
            skipper.GetComponent<Button>().onClick.AddListener(skipper.ToggleSkipper);
            // The achievements button calls the level skipper's TurnOnAchievements, so it has to
            // be built after the skipper.
            Scenes.Button("Button_PlatformAchievements", canvas.transform, "Achievements", skipper.TurnOnAchievements);
            Scenes.UI("Button_TestScene", canvas.transform, typeof(Image), typeof(ButtonTestScene));

            // The encyclopedia button slides between its two sibling markers; its children are the hint glow (0)
            // and the hint pointer holder (1).
            GameObject hud = Scenes.UI("Panel_Encyclopedia", canvas.transform);
            GameObject encButton = Scenes.UI("Button_Encyclopedia", hud.transform, typeof(Image), typeof(EncyclopediaButton));
            encButton.tag = Tags.UI_Tween_Button_Enc.ToString();
            // The button starts at x -300, the same place as Button_Encyclopedia_Off below, while
            // Button_Encyclopedia_On keeps the default position.
            encButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-300f, 0f);
            // Encyclopedia.Prefab runs here, before Place, and looks up GameLogic itself, so a
            // GameLogic must already be in the scene when Build runs.
            encButton.GetComponent<EncyclopediaButton>().encyclopediaPrefab = Encyclopedia.Prefab();
            // Hint_Glow is created before the Hint holder, which gives them the child indices 0
            // and 1.
            Hint("Hint_Glow", encButton.transform);
            Hint("Hint_Pointer", Scenes.UI("Hint", encButton.transform).transform);
            Scenes.UI("Button_Encyclopedia_On", hud.transform);
            Scenes.UI("Button_Encyclopedia_Off", hud.transform).GetComponent<RectTransform>().anchoredPosition = new Vector2(-300f, 0f);
            Encyclopedia.Place(canvas.transform);
            GameObject black = Scenes.UI("Canvas_Black_Screen", canvas.transform, typeof(Image), typeof(CanvasBlackScreen));
            black.GetComponent<Image>().color = Color.clear;

            ActivateEncyclopedia activate = Scenes.UI("ActivateEncyclopedia", canvas.transform, typeof(ActivateEncyclopedia)).GetComponent<ActivateEncyclopedia>();
            activate.encyclopediaButton = encButton;
            // The tutorial canvas is a prefab kept on ActivateEncyclopedia, not placed in the
            // scene.
            activate.canvasTutorialMapPrefab = Scenes.UIPrefab("Canvas_Tutorial_Map");
            Scenes.Label(activate.canvasTutorialMapPrefab.transform, "New: the encyclopedia");
        }

        /// <summary>A hint graphic: Animator and Image, both switched off until the hint shows.</summary>
        public static GameObject Hint(string name, Transform parent)
        {
            // Image and Animator are both disabled right away; each hint gets its own controller,
            // named after the hint, with a single Pulse state.
            GameObject go = Scenes.UI(name, parent, typeof(Image), typeof(Animator));
            go.GetComponent<Image>().enabled = false;
            go.GetComponent<Animator>().enabled = false;
            var pulse = new AnimController(name);
            pulse.State("Pulse", 1f, true);
            go.GetComponent<Animator>().runtimeAnimatorController = pulse;
            return go;
        }

        /// <summary>"Level_A01": MapLevelButton and HandleDistrict; "Cup_A01" (tap it to play) with its number,
        /// and Star1-3.</summary>
        static MapLevelButton Node(LevelIDs id, Transform map, MapLevelButton previous)
        {
            // Nodes sit on one row, 50 apart in enum order: an ID whose value is 3 lands at x 400.
            GameObject node = Scenes.UI("Level_" + id, map, typeof(MapLevelButton), typeof(HandleDistrict));
            ((RectTransform)node.transform).anchoredPosition = new Vector2(250f + 50f * (int)id, 540f); // x 300-1750: on screen at map x 0 and -212
            node.GetComponent<HandleDistrict>().levelID = id;
            MapLevelButton b = node.GetComponent<MapLevelButton>();
            // handleDistrict is the HandleDistrict on the same object, whose levelID was just set.
            b.handleDistrict = node.GetComponent<HandleDistrict>();
            b.previousLevel = previous;
            b.duration = 0.5f;
            b.cup = Scenes.UI("Cup_" + id, node.transform, typeof(Image), typeof(MapCupButton));
            b.number = Scenes.Label(b.cup.transform, id.ToString(), "Number_" + id).gameObject;
            b.Star1 = Scenes.UI("Star1", node.transform, typeof(Image));
            b.Star2 = Scenes.UI("Star2", node.transform, typeof(Image));
            b.Star3 = Scenes.UI("Star3", node.transform, typeof(Image));
            return b;
        }
    }

    /// <summary>
    /// The encyclopedia (map and levels): the prefab EncyclopediaButton opens, with a tape of entries for each
    /// tower, hipster and power descriptor in GameLogic's databases, and its place under the canvas.
    /// </summary>
    public static class Encyclopedia
    {
        /// <summary>"Canvas_Encyclopedia" under the canvas (the encyclopedia button's grandparent) with the
        /// on-screen and off-screen markers the opened encyclopedia slides between.</summary>
        public static GameObject Place(Transform canvas)
        {
            GameObject place = Scenes.UI("Canvas_Encyclopedia", canvas);
            Scenes.UI("Enc_OnScreen", place.transform);
            // The Off marker's y of -1000 is the same starting y the encyclopedia root gets in
            // Prefab.
            Scenes.UI("Enc_OffScreen", place.transform).GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -1000f);
            return place;
        }

        public static GameObject Prefab()
        {
            GameObject root = Scenes.UIPrefab("Encyclopedia", typeof(EncyclopediaGroup), typeof(AudioSource));
            root.tag = Tags.UI_Tween_Enc.ToString();
            root.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -1000f);
            EncyclopediaGroup eg = root.GetComponent<EncyclopediaGroup>();
            eg.backSelected = Blank.Sprite("backSelected");
            eg.backDeselected = Blank.Sprite("backDeselected");
            // Tape markers run from y -500 to 0 and paper markers from -800 to 0; every tape is
            // created at -500, the tape start.
            eg.tapeStart = Marker("TapeStart", root, -500f);
            eg.tapeEnd = Marker("TapeEnd", root, 0f);
            eg.paperStart = Marker("PaperStart", root, -800f);
            eg.paperEnd = Marker("PaperEnd", root, 0f);
            GameObject holder = Scenes.UI("Paper_Holder", root.transform, typeof(CanvasGroup), typeof(ScrollRect));
            eg.paper = Scenes.UI("Paper", holder.transform);
            // Paper is the ScrollRect's content, so scrolling the holder moves Paper.
            holder.GetComponent<ScrollRect>().content = eg.paper.GetComponent<RectTransform>();
            eg.originalTV = Scenes.UI("TV", root.transform, typeof(Image));
            Scenes.UI("TV Avatar", root.transform);

            // FindObjectOfType returns null when no GameLogic is loaded, and the database reads
            // below then throw.
            GameLogic gl = UnityEngine.Object.FindObjectOfType<GameLogic>();
            GameObject bar = Scenes.UI("Bar", root.transform);
            // Any link in the database chain can be null; Entries treats a null array as empty, so
            // a missing database gives a tape with no entries.
            Tape("Workers", "Towers", bar, root, Entries(gl.towerDescriptorDatabase != null ? gl.towerDescriptorDatabase.database?.database : null,
                go => go.GetComponent<TowerDescriptor>(), (b, d) => b.towerDescriptor = (TowerDescriptor)d, d => ((TowerDescriptor)d).towerType.ToString()));
            // The enemy lookup passes true to GetComponentInChildren, so a descriptor on an
            // inactive child still counts.
            Tape("Hipsters", "Hipsters", bar, root, Entries(Enemies(gl),
                go => go.GetComponentInChildren<EnemyEncyclopediaDescriptor>(true), (b, d) => b.enemyDescriptor = (EnemyEncyclopediaDescriptor)d,
                d => ((EnemyEncyclopediaDescriptor)d).enemyType.ToString()));
            Tape("Powers", "Powers", bar, root, Entries(gl.powerupDescriptorDatabase != null ? gl.powerupDescriptorDatabase.database?.database : null,
                go => go.GetComponent<PowerupDescriptor>(), (b, d) => b.powerDescriptor = (PowerupDescriptor)d, d => ((PowerupDescriptor)d).powerupType.ToString()));

            GameObject resume = Scenes.UI("Button_Resume", root.transform, typeof(Image), typeof(AudioSource), typeof(ButtonAudio), typeof(EncyclopediaResumeButton));
            resume.GetComponent<AudioSource>().clip = Blank.Clip("resume");
            // With playOnAwake off, the resume clip does not play on its own when the object
            // becomes active.
            resume.GetComponent<AudioSource>().playOnAwake = false;
            resume.GetComponent<ButtonAudio>().s = Scenes.SoundPrefab("Sound_Resume");
            return root;
        }

        /// <summary>Per enemy type the descriptor prefab (enemyDescriptorDatabase), else the enemy prefab.</summary>
        static GameObject[] Enemies(GameLogic gl)
        {
            // A missing enemy or descriptor database becomes an empty array, so the merge below
            // needs no null checks.
            GameObject[] d = gl.enemyDescriptorDatabase?.database?.database ?? new GameObject[0], e = gl.enemyDatabase?.database?.database ?? new GameObject[0];
            var list = new GameObject[Math.Max(d.Length, e.Length)];
            // The merged list is as long as the longer database. At each index the descriptor
            // prefab wins if it carries an EnemyEncyclopediaDescriptor, then the enemy prefab,
            // then null: with two descriptor prefabs and three enemy prefabs, index 2 takes the
            // enemy prefab. A fallback enemy prefab without the descriptor is later dropped by
            // Entries.
            for (int i = 0; i < list.Length; i++)
                list[i] = i < d.Length && d[i] != null && d[i].GetComponentInChildren<EnemyEncyclopediaDescriptor>(true) != null ? d[i] : i < e.Length ? e[i] : null;
            return list;
        }

        static GameObject Marker(string name, GameObject root, float y)
        {
            GameObject go = Scenes.UI(name, root.transform);
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, y);
            return go;
        }

        /// <summary>The descriptors found on the database's prefabs, as (entry name "01_Type", fill the tape button).</summary>
        static List<(string, Action<EncyclopediaTapeButton>)> Entries(GameObject[] database,
            Func<GameObject, Component> find, Action<EncyclopediaTapeButton, Component> set, Func<Component, string> type)
        {
            var list = new List<(string, Action<EncyclopediaTapeButton>)>();
            // Numbers come from list.Count + 1, so skipped prefabs leave no gaps: a database [A,
            // null, B] gives 01_A and 02_B. Tape strips the prefix with Substring(3), which fits
            // this two-digit form for up to 99 entries.
            foreach (GameObject go in database ?? new GameObject[0])
            {
                // d is declared inside the loop, so each added lambda keeps its own descriptor
                // rather than the last one.
                Component d = go != null ? find(go) : null;
                if (d != null)
                    list.Add(((list.Count + 1).ToString("00") + "_" + type(d), b => set(b, d)));
            }
            return list;
        }

        /// <summary>Bar button "Button_Workers" (child "Button_Workers_Pressed") for tape "Tape_Towers", whose
        /// entries "01_Coffee_Express" (slides out when chosen) hold the pressable "Entry_Coffee_Express".</summary>
        static void Tape(string button, string name, GameObject bar, GameObject root,
            List<(string, Action<EncyclopediaTapeButton>)> entries)
        {
            GameObject tape = Scenes.UI("Tape_" + name, root.transform, typeof(ScrollRect));
            tape.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -500f);
            foreach (var (entryName, fill) in entries)
            {
                GameObject entry = Scenes.UI(entryName, tape.transform, typeof(SpriteRenderer), typeof(DOTweenAnimation));
                DOTweenAnimation slide = entry.GetComponent<DOTweenAnimation>();
                // Each entry gets a relative local move of 30 along x over 0.3 seconds; with
                // autoPlay and autoKill off, the tween waits to be played and stays available to
                // replay.
                slide.animationType = DOTweenAnimationType.LocalMove;
                slide.isRelative = true;
                slide.endValueV3 = new Vector3(30f, 0f, 0f);
                slide.duration = 0.3f;
                slide.autoPlay = slide.autoKill = false;
                // Substring(3) drops the two-digit number and underscore, so the entry button and
                // its paper prefab are named after the type alone.
                EncyclopediaTapeButton b = Scenes.UI("Entry_" + entryName.Substring(3), entry.transform, typeof(Image), typeof(EncyclopediaTapeButton))
                    .GetComponent<EncyclopediaTapeButton>();
                // fill sets the matching tower, enemy or power descriptor field on the button.
                fill(b);
                b.paperPrefab = Scenes.UIPrefab("Paper_" + entryName.Substring(3));
                Scenes.Label(b.paperPrefab.transform, entryName.Substring(3));
            }
            GameObject go = Scenes.UI("Button_" + button, bar.transform, typeof(Image), typeof(Button), typeof(AudioSource), typeof(EncyclopediaChangeTapeButton));
            // The bar button is linked to its tape, and its Pressed child is a plain Image.
            go.GetComponent<EncyclopediaChangeTapeButton>().tape = tape;
            Scenes.UI("Button_" + button + "_Pressed", go.transform, typeof(Image));
        }
    }
}
