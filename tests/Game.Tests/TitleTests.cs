/*
 * Tests of the title scene. Most tests first call Saved to write profiles as an earlier run would
 * have left them, and then load the _TITLE scene. They press buttons, type and use keys through
 * Do. They then check the profile manager, window objects found by name, PlayerPrefs, the audio
 * mixer and Engine.QuitRequested. Where no profile has been saved, the scene takes its first-start
 * path.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The title scene: profiles, play, options, credits, achievements, back key and quit (J1-J8).</summary>
    public class TitleTests : Play
    {
        /// <summary>
        /// The property reads Logic.profileManager anew on each access, so after Engine.Reset and a
        /// new Load it gives whatever manager Logic holds at that moment.
        /// </summary>
        static ProfileManager Pm { get { return Logic.profileManager; } }

        /// <summary>Profiles saved before the game starts (as an earlier run left them); the first is current.</summary>
        internal static ProfileManager Saved(params string[] names)
        {
            // A fresh manager is filled slot by slot, and a null name leaves its slot empty;
            // Saved(null, "Bob") saves Bob alone, in slot 1.
            var pm = new ProfileManager();
            for (int i = 0; i < names.Length; i++)
                if (names[i] != null)
                    pm.SaveProfile(i, names[i]);
            // Profile 0 is made current before InitializeNewProfile runs. A caller may still
            // switch to another profile on the returned manager, as several tests do.
            pm.SwitchProfile(0);
            pm.InitializeNewProfile();
            return pm;
        }

        static string Label(string name)
        {
            // Label returns the first Text found on the object or its children, such as a button's
            // caption.
            return Find(name).GetComponentInChildren<Text>().text;
        }

        [Fact]
        public void J01_FirstStartShowsTheFirstProfileWindow()
        {
            // Nothing has been saved beforehand, so the scene starts as on the very first run.
            Load("_TITLE");
            Assert.NotNull(Find("Window_FirstProfile(Clone)/Window_NewProfile(Clone)/InputField_Name"));
            // With no Cancel or close button, the first profile window cannot be dismissed without
            // saving.
            Assert.Null(Find("Button_Cancel"));
            Assert.Null(Find("Button_CloseProfiles"));
            // The background stays in its Idle state while no profile exists; the next test
            // expects it to play once one does.
            Assert.True(Find("Background").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void LaterStartShowsTheCurrentProfileAndPlaysTheBackground()
        {
            // Bob, in slot 1, is made current, and the profile button must show his name rather
            // than the first profile's.
            Saved("Ann", "Bob").SwitchProfile(1);
            Load("_TITLE");
            Assert.Null(Find("Window_FirstProfile(Clone)"));
            Assert.Equal("Bob", Label("Button_Profile"));
            Assert.False(Find("Background").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J02_CreateTheFirstProfile()
        {
            Load("_TITLE");
            Do("type InputField_Name Ann");
            Do("tap Button_Save");
            Engine.Run(0.5f);
            Assert.Equal(1, (int)Pm.GetNumProfiles());
            Assert.Equal("Ann", (string)Pm.GetProfileName(Pm.GetCurrentProfileIndex()));
            // A newly created profile starts with A01 available.
            Assert.True(Pm.GetLevelBool(LevelIDs.A01, LevelInfoTokens.Available));
            Assert.Equal("Ann", Label("Button_Profile"));
            Assert.Equal("Ann", Label("Slot_0"));
            Assert.Null(Find("Window_NewProfile(Clone)"));
            Assert.False(Find("Background").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData("")]
        [InlineData("Bad name!")]
        public void SecondProfileWithoutAUsableNameIsCalledPlayerAndItsSlot(string typed)
        {
            Saved("Ann");
            Load("_TITLE");
            Do("tap Button_Profile");
            Do("tap Slot_2");
            Do("type InputField_Name " + typed);
            Do("tap Button_Save");
            Assert.Equal(2, (int)Pm.GetNumProfiles());
            // An empty name, or one holding '!', is replaced by "player" followed by the slot
            // index: slot 2 gives "player2".
            Assert.Equal("player2", (string)Pm.GetProfileName(Pm.GetCurrentProfileIndex()));
            Assert.Equal("player2", Label("Slot_2"));
            Assert.Equal("Ann", Label("Slot_0"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J03_SwitchRenameAndDeleteProfiles()
        {
            ProfileManager pm = Saved("Ann", "Bob");
            Load("_TITLE");
            Do("tap Button_Profile");
            Do("tap Slot_1");
            Assert.Equal("Bob", Label("Button_Profile"));
            // Money is set on Bob just after the switch, so the later check shows the rename kept
            // his data.
            Pm.SetInteger(TokenTypes.Money, 500);
            Do("tap Slot_1/Button_Edit(Clone)");
            Do("type InputField_Name Rob");
            Do("tap Button_Rename");
            // The profile deleted here is Ann in slot 0, which is not the current one; her slot
            // then shows the create entry.
            Do("tap Slot_0/Button_Edit(Clone)");
            Do("tap Button_Delete");
            Do("tap Button_ConfirmDelete");
            Engine.Run(0.2f);
            Assert.Equal(1, (int)Pm.GetNumProfiles());
            Assert.Equal("Rob", (string)Pm.GetProfileName(Pm.GetCurrentProfileIndex()));
            Assert.Equal(500, Pm.GetInteger(TokenTypes.Money));
            Assert.Equal("Create new profile", Label("Slot_0"));
            Assert.Equal("Rob", Label("Slot_1"));
            Assert.Equal("Rob", Label("Button_Profile"));
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData(0, "Bob", "Create new profile", "Bob")]   // before the current one: the current index moves down
        [InlineData(1, "Ann", "Ann", "Create new profile")]   // the current one: the first remaining becomes current
        [InlineData(2, "Bob", "Ann", "Bob")]                  // after the current one: nothing moves
        public void DeletingAProfileKeepsTheOthersInTheirSlots(int slot, string current, string slot0, string slot1)
        {
            Saved("Ann", "Bob", "Cid").SwitchProfile(1);
            Load("_TITLE");
            Do("tap Button_Profile");
            Do("tap Slot_" + slot + "/Button_Edit(Clone)");
            Do("tap Button_Delete");
            Do("tap Button_ConfirmDelete");
            Engine.Run(0.2f);
            // Three profiles less the one deleted leave two.
            Assert.Equal(2, (int)Pm.GetNumProfiles());
            Assert.Equal(current, (string)Pm.GetProfileName(Pm.GetCurrentProfileIndex()));
            Assert.Equal(slot0, Label("Slot_0"));
            Assert.Equal(slot1, Label("Slot_1"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void DeletingTheLastProfileAsksForANewOneThatStartsEmpty()
        {
            // A02 is made available on Ann so that the test can show the replacement profile does
            // not inherit it.
            Saved("Ann").SetLevelBool(LevelIDs.A02, LevelInfoTokens.Available, true);
            Load("_TITLE");
            Do("tap Button_Profile");
            Do("tap Slot_0/Button_Edit(Clone)");
            Do("tap Button_Delete");
            Do("tap Button_ConfirmDelete");
            // The count is already 0 when the delete is confirmed, before any new name is typed.
            Assert.Equal(0, (int)Pm.GetNumProfiles());
            Do("type InputField_Name Zed");
            Do("tap Button_Save");
            Assert.Equal("Zed", (string)Pm.GetProfileName(Pm.GetCurrentProfileIndex()));
            Assert.False(Pm.GetLevelBool(LevelIDs.A02, LevelInfoTokens.Available));
            Assert.True(Pm.GetLevelBool(LevelIDs.A01, LevelInfoTokens.Available));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ProfilesAndOptionsSurviveARestart()
        {
            Load("_TITLE");
            Do("type InputField_Name Ann");
            Do("tap Button_Save");
            Do("tap Button_Options");
            Do("tap Button_Cursor2");
            Do("slide Slider_Music -10");
            Do("tap Button_CloseOptions");
            // The reset, the scene registration and a second load of the title stand for a
            // restart, and only data stored beforehand can still be seen.
            Engine.Reset();
            Example.Scenes.Register();
            Load("_TITLE");
            Assert.Null(Find("Window_FirstProfile(Clone)"));
            Assert.Equal("Ann", Label("Button_Profile"));
            Assert.True(Pm.GetLevelBool(LevelIDs.A01, LevelInfoTokens.Available));
            // Button_Cursor2 is stored as shape 2.
            Assert.Equal(2, PlayerPrefs.GetInt("CursorShape"));
            Assert.True(Logic.GlobalDescriptor.masterMixer.GetFloat("MusicVolume", out float music));
            Assert.Equal(-10f, music);
            Assert.NotNull(Cursor.StandInTexture);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J04_FirstPlayStartsLevelA01()
        {
            Saved("Ann");
            Load("_TITLE");
            Do("tap Button_Play");
            // Loading the scene can take several frames, so the test polls for up to 3 s.
            Assert.True(RunUntil(() => Application.loadedLevelName == "A01", 3f));
            Assert.Equal(LevelIDs.A01, Logic.CurrentLevelDescriptor.levelID);
            // The level's enum value is stored under LastLoadedLevel.
            Assert.Equal((int)LevelIDs.A01, Pm.GetInteger("LastLoadedLevel"));
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData("Button_Play", true)]   // a player past A01 goes to the map
        [InlineData("Button_Map", false)]   // the map button always does
        public void PlayOrMapOpensTheMap(string button, bool a02Available)
        {
            // With A02 available, Play leads to the map; the Map button leads there in either
            // case.
            Saved("Ann").SetLevelBool(LevelIDs.A02, LevelInfoTokens.Available, a02Available);
            Load("_TITLE");
            Do("tap " + button);
            Assert.True(RunUntil(() => Application.loadedLevelName == "_MAP", 3f));
            Assert.NotNull(Find("Cup_A01"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J05_OptionsSetVolumesAndCursor()
        {
            Saved("Ann");
            Load("_TITLE");
            Do("tap Button_Options");
            Do("slide Slider_Music -30");
            Do("slide Slider_SFX -10");
            Do("tap Button_Cursor2");
            Do("tap Button_CursorBig");
            Do("tap Button_CloseOptions");
            Assert.Null(Find("Window_Options(Clone)"));
            Logic.GlobalDescriptor.masterMixer.GetFloat("MusicVolume", out float music);
            // The mixer and PlayerPrefs must hold the same music value after the options window
            // closes.
            Assert.Equal(-130f, music);
            Assert.Equal(-130f, PlayerPrefs.GetFloat("MusicVolume"));
            Assert.Equal(-10f, PlayerPrefs.GetFloat("SFXVolume"));
            // Button_CursorBig is stored as size 3, and together with shape 2 it selects
            // cursor2big.
            Assert.Equal(3, PlayerPrefs.GetInt("CursorSize"));
            Assert.Same(Object.FindObjectOfType<SetCursor>().cursor2big, Cursor.StandInTexture);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void CursorSizeChosenFirstGivesTheFirstShape()
        {
            Saved("Ann");
            Load("_TITLE");
            Do("tap Button_Options");
            Do("tap Button_CursorMedium");
            // When the size is picked before any shape has been chosen, shape 1 is stored, giving
            // cursor1medium.
            Assert.Equal(1, PlayerPrefs.GetInt("CursorShape"));
            Assert.Same(Object.FindObjectOfType<SetCursor>().cursor1medium, Cursor.StandInTexture);
            Assert.NotNull(Find("Panel_PC"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J06_CreditsOpenAndCloseBackToOptions()
        {
            Saved("Ann");
            Load("_TITLE");
            Do("tap Button_Options");
            Do("tap Button_Credits");
            // Credits replace the options window while open, and closing them must bring options
            // back.
            Assert.NotNull(Find("Window_Credits(Clone)"));
            Assert.Null(Find("Window_Options(Clone)"));
            Do("tap Button_CloseCredits");
            Engine.Run(0.1f);
            Assert.Null(Find("Window_Credits(Clone)"));
            Assert.NotNull(Find("Window_Options(Clone)"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void BackKeyInCreditsReturnsToOptions()
        {
            Saved("Ann");
            Load("_TITLE");
            Do("tap Button_Options");
            Do("tap Button_Credits");
            // Escape in the credits acts like their close button and must not request a quit.
            Do("key Escape");
            Engine.Run(0.1f);
            Assert.Null(Find("Window_Credits(Clone)"));
            Assert.NotNull(Find("Window_Options(Clone)"));
            Assert.False(Engine.QuitRequested);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J07_AchievementsWindowListsThemAndMarksTheUnlocked()
        {
            // Only the Money1000 flag is set; the test expects its entry at index 7 as unlocked,
            // and entry 8 as locked.
            Saved("Ann").SetBool(TokenTypes.Money1000.ToString(), true);
            Load("_TITLE");
            Do("tap Button_Achievements");
            Transform cells = Find("Window_Achievements(Clone)/Cells").transform;
            // The window holds one cell for each achievement in the database.
            Assert.Equal(Logic.achievementDatabase.achievements.Length, cells.childCount);
            AchievementEntry money = cells.GetChild(7).GetComponent<AchievementEntry>();
            Assert.Equal("Savings", money.achievementName.text);
            Assert.Same(Logic.achievementDatabase.achievements[7].imgYes, money.achievementImage.sprite);
            Assert.Same(Logic.achievementDatabase.achievements[8].imgNo, cells.GetChild(8).GetComponent<AchievementEntry>().achievementImage.sprite);
            Do("tap Button_CloseAchievements");
            Assert.Null(Find("Window_Achievements(Clone)"));
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData("Enemy_Poet", 1, TokenTypes.AllHipsters, TokenTypes.AllWorkers)]   // another profile flag
        [InlineData("A01_Stars", 30, TokenTypes.Stars30, TokenTypes.Stars60)]         // stars of levels 1..30
        public void AnAchievementUnlocksAtItsThreshold(string key, int value, TokenTypes unlocked, TokenTypes locked)
        {
            Saved("Ann").SetInteger(key, value);
            Load("_MAP");
            // The map scene is loaded and UpdateAchievements is called directly, so the stored
            // value is evaluated at once; the next threshold must stay locked.
            Logic.achievementManager.UpdateAchievements();
            Engine.Run(0.2f);
            Assert.True(Pm.GetBool(unlocked));
            Assert.False(Pm.GetBool(locked));
            // The popup shows the localized name under the key "achiv_" plus the unlocked token
            // plus "_name".
            Assert.Equal(Logic.textManager.GetString("achiv_" + unlocked + "_name"), Object.FindObjectOfType<CanvasAchievement>().aText.text);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J08_BackKeyClosesTheWindowThenQuits()
        {
            Saved("Ann");
            Load("_TITLE");
            Do("tap Button_Options");
            Do("key Escape");
            Engine.Run(0.1f);
            Assert.Null(Find("Window_Options(Clone)"));
            // Closing the options window also hides the black panel behind the windows.
            Assert.False(Find("Canvas").transform.Find("Windows/BlackPanel").gameObject.activeSelf);
            Assert.False(Engine.QuitRequested);
            // With no window left open, a second Escape quits.
            Do("key Escape");
            Assert.True(Engine.QuitRequested);
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData("Button_Achievements", "Window_Achievements(Clone)")]
        [InlineData("Button_Profile", "Window_Profile(Clone)")]
        public void BackKeyClosesTheAchievementsAndProfileWindows(string button, string window)
        {
            Saved("Ann");
            Load("_TITLE");
            Do("tap " + button);
            Do("key Escape");
            Engine.Run(0.1f);
            // Escape closes these windows without quitting.
            Assert.Null(Find(window));
            Assert.False(Engine.QuitRequested);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ExitButtonQuits()
        {
            Saved("Ann");
            Load("_TITLE");
            Do("tap Button_Exit");
            Assert.True(Engine.QuitRequested);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void BackKeyIsIgnoredUntilTheFirstProfileExists()
        {
            Load("_TITLE");
            // Before any profile exists, Escape neither closes the new-profile window nor quits.
            Do("key Escape");
            Engine.Run(0.1f);
            Assert.NotNull(Find("Window_NewProfile(Clone)"));
            Assert.False(Engine.QuitRequested);
            Assert.Empty(Engine.Errors);
        }
    }
}
