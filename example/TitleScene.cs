/*
 * Builds the title scene in a fixed order: the camera, then a canvas that holds the back-key
 * manager and the TitleCanvasManager. Next come the animated background, the main buttons bound to
 * the manager's window-opening methods, and the cursor setter. Last, the manager's window prefab
 * fields are filled in. The window prefabs are made with UIPrefab, so they take no part in the
 * scene until the manager instantiates them. A single click-sound prefab is handed to every close
 * button. The achievements window counts entries in the scene's GameLogic, so that object must
 * exist before Build runs; the registration in Scenes calls GameLogicObject.Ensure first.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The title scene: camera, the canvas with TitleCanvasManager and its window prefabs (first profile, profiles
    /// with slots, new / edit / delete profile, options, credits, achievements), the play, map, options,
    /// achievements, exit and profile buttons, the background animator and the cursor setter.
    /// </summary>
    public static class TitleScene
    {
        public static void Build()
        {
            Camera cam = Scenes.MainCamera();
            // The zoom size 5 matches the orthographic size that MainCamera sets by default.
            CameraSettings settings = cam.gameObject.AddComponent<CameraSettings>();
            settings.sceneType = SceneType.Title;
            settings.cameraZoomSize = 5f;

            GameObject canvas = Scenes.Canvas();
            canvas.AddComponent<BackKeyManager>();
            TitleCanvasManager tcm = canvas.AddComponent<TitleCanvasManager>();
            // One sound prefab serves as the click for all close buttons in every window built
            // below.
            GameObject click = Scenes.SoundPrefab("Sound_Click");

            GameObject background = Scenes.UI("Background", canvas.transform, typeof(Image), typeof(Animator), typeof(StartBackgroundAnim));
            // Idle waits for the "Start" trigger, then Intro plays and moves on to Loop by exit
            // time. Only the first step needs a trigger.
            var anim = new AnimController("Title_Background");
            anim.State("Idle");
            anim.State("Intro", 2f);
            anim.State("Loop", 4f, true);
            anim.Transition("Idle", "Intro").Trigger("Start");
            anim.Transition("Intro", "Loop").ExitTime();
            background.GetComponent<Animator>().runtimeAnimatorController = anim;

            // mapSceneName must match the "_MAP" name given in Scenes.Register, or loading the map
            // has no scene to find. OnClick is wired only after the component exists.
            TitleScreenPlayButton play = Scenes.Button("Button_Play", canvas.transform, "Play").gameObject.AddComponent<TitleScreenPlayButton>();
            play.mapSceneName = "_MAP";
            play.GetComponent<Button>().onClick.AddListener(play.OnClick);
            TitleScreenMapButton map = Scenes.Button("Button_Map", canvas.transform, "Map").gameObject.AddComponent<TitleScreenMapButton>();
            map.mapSceneName = "_MAP";
            map.GetComponent<Button>().onClick.AddListener(map.OnClick);
            // The profile button gets an empty label and opens the profile window through the
            // manager.
            Scenes.Button("Button_Profile", canvas.transform, "", tcm.CreateProfileWindow).gameObject.AddComponent<TitleProfileButton>();
            Scenes.Button("Button_Options", canvas.transform, "Options", tcm.CreateOptionWindow);
            Scenes.Button("Button_Achievements", canvas.transform, "Achievements", tcm.CreateAchievementsWindow);
            Scenes.Button("Button_Exit", canvas.transform, "Exit", tcm.Exit);

            // The manager gets its window parent and its half-transparent black panel here, before
            // any window can be opened.
            tcm.windowHolder = Scenes.UI("Windows", canvas.transform).transform;
            tcm.blackPanel = Scenes.UI("BlackPanel", canvas.transform, typeof(Image));
            tcm.blackPanel.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);

            SetCursor cursor = Scenes.Obj("SetCursor", null, typeof(SetCursor)).GetComponent<SetCursor>();
            cursor.cursor1small = Blank.Texture("cursor1small");
            cursor.cursor1medium = Blank.Texture("cursor1medium");
            cursor.cursor1big = Blank.Texture("cursor1big");
            cursor.cursor2small = Blank.Texture("cursor2small");
            cursor.cursor2medium = Blank.Texture("cursor2medium");
            cursor.cursor2big = Blank.Texture("cursor2big");

            // Both profile windows come from the same builder but are separate prefabs, so adding
            // a component to the first-profile one leaves the normal one unchanged.
            tcm.profileWindowPrefab = ProfileWindow("Window_Profile", click);
            tcm.firstProfileWindowPrefab = ProfileWindow("Window_FirstProfile", click);
            // Opened when there is no profile: its close button goes then, so a profile is made first.
            tcm.firstProfileWindowPrefab.transform.Find("Button_CloseProfiles").gameObject.AddComponent<ButtonCloseCreateNewProfile>();
            tcm.optionWindowPrefab = OptionWindow(click);
            // Credits is assembled inline: a label and a close button whose sound field is the
            // shared click.
            tcm.creditsWindowPrefab = Scenes.UIPrefab("Window_Credits", typeof(CreditsWindow));
            Scenes.Label(tcm.creditsWindowPrefab.transform, "Credits");
            Scenes.UI("Button_CloseCredits", tcm.creditsWindowPrefab.transform, typeof(Image), typeof(TitleCloseCreditsButton))
                .GetComponent<TitleCloseCreditsButton>().s = click;
            tcm.achievementsWindowPrefab = AchievementsWindow(click);
        }

        /// <summary>
        /// Each close button is a UI object with an Image and TitleCloseButton, and its s field
        /// gets the click sound.
        /// </summary>
        static void CloseButton(string name, GameObject window, GameObject click)
        {
            Scenes.UI(name, window.transform, typeof(Image), typeof(TitleCloseButton)).GetComponent<TitleCloseButton>().s = click;
        }

        /// <summary>Profile window: slots 0-2 (tap one: create there or make its profile current) and its
        /// sub-windows for a slot.</summary>
        static GameObject ProfileWindow(string name, GameObject click)
        {
            // Three slots are numbered 0, 1 and 2. Each slot stores its index on
            // TitleCreateProfileButton and as the argument of a saved call to
            // pw.CreateOrSwitchProfile.
            GameObject window = Scenes.UIPrefab(name, typeof(ProfileWindow));
            ProfileWindow pw = window.GetComponent<ProfileWindow>();
            for (int i = 0; i < 3; i++)
            {
                Button slot = Scenes.Button("Slot_" + i, window.transform, "");
                slot.gameObject.AddComponent<TitleCreateProfileButton>().profileIndex = i;
                // The argument is the value of i at that pass, so Slot_2 calls
                // CreateOrSwitchProfile(2). Because it is a saved call, a cloned window's slot
                // calls the clone's own ProfileWindow.
                Scenes.Call(slot, pw, "CreateOrSwitchProfile", i);
            }
            CloseButton("Button_CloseProfiles", window, click);

            // The edit button is a prefab of its own; pw only holds it, to instantiate later.
            GameObject edit = Scenes.UIPrefab("Button_Edit", typeof(Image), typeof(Button), typeof(ProfileEditButton));
            Scenes.Label(edit.transform, "Edit");
            pw.editButtonPrefab = edit;

            // The out parameter returns the window's NewProfileWindow component, so the Save
            // button can bind to that instance.
            GameObject create = SlotWindow("Window_NewProfile", out NewProfileWindow npw);
            Scenes.UI("InputField_Name", create.transform, typeof(InputField));
            Scenes.Button("Button_Save", create.transform, "Save", npw.SaveNewProfile);
            // Cancel gets two listeners that run in order: ProfileCancelButton.OnClick, then the
            // click sound from ButtonCloseCreateNewProfile.
            Button cancel = Scenes.Button("Button_Cancel", create.transform, "Cancel");
            cancel.onClick.AddListener(cancel.gameObject.AddComponent<ProfileCancelButton>().OnClick);
            ButtonCloseCreateNewProfile sound = cancel.gameObject.AddComponent<ButtonCloseCreateNewProfile>();
            sound.s = click;
            cancel.onClick.AddListener(sound.PlaySoundObject);
            pw.newProfileWindowPrefab = create;

            // The edit window reuses NewProfileWindow, with Save bound to SaveProfile and Delete
            // bound to TryDeleteProfile instead of SaveNewProfile.
            GameObject rename = SlotWindow("Window_EditProfile", out NewProfileWindow epw);
            Scenes.UI("InputField_Name", rename.transform, typeof(InputField));
            Scenes.Button("Button_Rename", rename.transform, "Save", epw.SaveProfile);
            Scenes.Button("Button_Delete", rename.transform, "Delete", epw.TryDeleteProfile);
            CancelButton("Button_CancelEdit", rename);
            pw.editProfileWindowPrefab = rename;

            // The component is discarded because no button here binds to it. The confirm button
            // carries ProfileDeleteButton, and no listener is added here.
            GameObject delete = SlotWindow("Window_DeleteProfile", out _);
            Scenes.Label(delete.transform, "Delete this profile?");
            Scenes.UI("Button_ConfirmDelete", delete.transform, typeof(Image), typeof(Button), typeof(ProfileDeleteButton));
            CancelButton("Button_CancelDelete", delete);
            pw.deleteProfileWindowPrefab = delete;
            return window;
        }

        static GameObject SlotWindow(string name, out NewProfileWindow npw)
        {
            GameObject go = Scenes.UIPrefab(name, typeof(NewProfileWindow));
            npw = go.GetComponent<NewProfileWindow>();
            return go;
        }

        /// <summary>
        /// This cancel has only its OnClick listener and no click sound, unlike the new-profile
        /// window's cancel.
        /// </summary>
        static void CancelButton(string name, GameObject window)
        {
            Button b = Scenes.Button(name, window.transform, "Cancel");
            b.onClick.AddListener(b.gameObject.AddComponent<ProfileCancelButton>().OnClick);
        }

        /// <summary>Options: music and effects sliders (mixer decibels -80..0), recording panels, the PC cursor
        /// panel, credits and close.</summary>
        static GameObject OptionWindow(GameObject click)
        {
            GameObject window = Scenes.UIPrefab("Window_Options", typeof(OptionWindow));
            OptionWindow ow = window.GetComponent<OptionWindow>();
            Slider music = Scenes.UI("Slider_Music", window.transform, typeof(Slider), typeof(MusicSlider)).GetComponent<Slider>();
            Slider sfx = Scenes.UI("Slider_SFX", window.transform, typeof(Slider), typeof(SFXSlider)).GetComponent<Slider>();
            // Both sliders share the -80..0 range, so 0 is full volume in decibels.
            music.minValue = sfx.minValue = -80f;
            music.maxValue = sfx.maxValue = 0f;
            music.onValueChanged.AddListener(music.GetComponent<MusicSlider>().OnValueChanged);
            sfx.onValueChanged.AddListener(sfx.GetComponent<SFXSlider>().OnValueChanged);

            ow.withRecord = Scenes.UI("Panel_Record", window.transform);
            // Both buttons call the same Record method; the saved argument, true or false, picks
            // start or stop.
            ow.buttonStartRec = Scenes.Call(Scenes.Button("Button_StartRec", ow.withRecord.transform, "Record"), ow, "Record", true).gameObject;
            ow.buttonStopRec = Scenes.Call(Scenes.Button("Button_StopRec", ow.withRecord.transform, "Stop"), ow, "Record", false).gameObject;
            Scenes.Call(Scenes.Button("Button_MicOn", ow.withRecord.transform, "Microphone on"), ow, "SetRecordWithMic", true);
            Scenes.Call(Scenes.Button("Button_MicOff", ow.withRecord.transform, "Microphone off"), ow, "SetRecordWithMic", false);
            ow.noRecord = Scenes.UI("Panel_NoRecord", window.transform);
            Scenes.Label(ow.noRecord.transform, "Recording is not available");

            ow.PCSettings = Scenes.UI("Panel_PC", window.transform);
            ow.cursorBackOn = Blank.Sprite("cursorBackOn");
            ow.cursorBackOff = Blank.Sprite("cursorBackOff");
            // The Image is taken from the button's own object, where Scenes.Button put it, and
            // stored for the option window's use.
            ow.cursor1 = Scenes.Call(Scenes.Button("Button_Cursor1", ow.PCSettings.transform), ow, "SetCursorShape", 1).GetComponent<Image>();
            ow.cursor2 = Scenes.Call(Scenes.Button("Button_Cursor2", ow.PCSettings.transform), ow, "SetCursorShape", 2).GetComponent<Image>();
            string[] sizes = { "Small", "Medium", "Big" };
            // Sizes are passed as i + 1, so Small is 1, Medium is 2 and Big is 3.
            for (int i = 0; i < 3; i++)
                Scenes.Call(Scenes.Button("Button_Cursor" + sizes[i], ow.PCSettings.transform, sizes[i]), ow, "SetCursorSize", i + 1);

            Button credits = Scenes.Button("Button_Credits", window.transform, "Credits");
            credits.onClick.AddListener(credits.gameObject.AddComponent<CreditsButton>().CreditsButtonShow);
            CloseButton("Button_CloseOptions", window, click);
            return window;
        }

        /// <summary>Achievements: one cell per database entry under "Cells".</summary>
        static GameObject AchievementsWindow(GameObject click)
        {
            GameObject window = Scenes.UIPrefab("Window_Achievements", typeof(AchievementsWindow));
            AchievementsWindow aw = window.GetComponent<AchievementsWindow>();
            aw.entryBackCompleted = Blank.Sprite("entryBackCompleted");
            aw.entryBackEmpty = Blank.Sprite("entryBackEmpty");
            aw.entryTick = Blank.Sprite("entryTick");
            aw.entryNameCompleted = aw.entryDescCompleted = Color.white;
            aw.entryNameEmpty = aw.entryDescEmpty = Color.gray;
            aw.cellParent = Scenes.UI("Cells", window.transform).transform;
            // The cell count comes from the GameLogic's database when the scene is built, so ten
            // achievements give Cell_0 to Cell_9. With no GameLogic in the scene, this line
            // throws.
            int n = Object.FindObjectOfType<GameLogic>().achievementDatabase.achievements.Length;
            for (int i = 0; i < n; i++)
            {
                AchievementEntry e = Scenes.UI("Cell_" + i, aw.cellParent, typeof(Image), typeof(AchievementEntry)).GetComponent<AchievementEntry>();
                // Each cell's background is its own Image; name, description, image and tick are
                // child objects assigned to the entry's fields.
                e.achievementBackground = e.GetComponent<Image>();
                e.achievementName = Scenes.UI("Name", e.transform, typeof(Text), typeof(Outline)).GetComponent<Text>();
                e.achievementDescription = Scenes.UI("Description", e.transform, typeof(Text), typeof(Shadow)).GetComponent<Text>();
                e.achievementImage = Scenes.UI("Image", e.transform, typeof(Image)).GetComponent<Image>();
                e.achievementTick = Scenes.UI("Tick", e.transform, typeof(Image)).GetComponent<Image>();
            }
            CloseButton("Button_CloseAchievements", window, click);
            return window;
        }
    }
}
