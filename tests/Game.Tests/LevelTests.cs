using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A level entered as the program does: the title, a new profile with the player's unlocks, GameLogic.LoadLevel.
    /// </summary>
    public abstract class LevelPlay : Play
    {
        protected static readonly string[] Unlocked =
            { "Tower_HR_Junior", "Tower_Coffee_Express", "Tower_Cleaning_Lady", "Tower_Guard", "Powerup_Statue", "Powerup_Heal" };

        /// <summary>The title with a first profile holding the money and tokens given.</summary>
        protected static void NewProfile(int money, params string[] tokens)
        {
            Load("_TITLE", 0.5f);
            ProfileManager pm = Logic.profileManager;
            pm.SaveProfile(0, "Ann");
            pm.SwitchProfile(0);
            pm.InitializeNewProfile();
            pm.SetInteger(TokenTypes.Money, money);
            foreach (string t in tokens)
                pm.SetBool(t, true);
        }

        /// <summary>Loads the level from the title and plays its intro until it has started and its HUD has slid in.</summary>
        protected static void Enter(LevelIDs level = LevelIDs.A02, int money = 0, params string[] tokens)
        {
            NewProfile(money, tokens.Length > 0 ? tokens : Unlocked);
            bool started = false;
            Logic.onLevelStartedEvent += () => started = true;
            Logic.LoadLevel(level);
            Assert.True(RunUntil(() => started, 6f));
            Engine.Run(1f);
        }

        protected static int Coffee => Logic.coffeManager.CoffeAmount;
        protected static int Money => Logic.moneyManager.money;
        protected static TileTaken Tile(int row, int col) => Find("Tile_" + row + "_" + col).GetComponent<TileTaken>();
        protected static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("Enemy");

        /// <summary>Places the tower of the slot on the tile by tapping both.</summary>
        protected static GameObject Place(int slot, int row, int col)
        {
            Do("tap TowerSlot" + slot);
            Do("tap Tile_" + row + "_" + col);
            return Tile(row, col).tower;
        }

        /// <summary>HR Junior, Guard and Cleaning Lady at the house end of the rows the waves walk (150 coffee).</summary>
        protected static void Defend()
        {
            for (int row = 1; row <= 3; row++)
                Assert.NotNull(Place(row, row, 0));
        }

        /// <summary>The text CanvasHelp shows (empty while hidden).</summary>
        protected static string Help => Find("CanvasHelp") == null ? "" : Find("CanvasHelp").GetComponentInChildren<Text>().text;

        protected static GameObject Child(GameObject go, string name) => go.transform.Find(name).gameObject;
    }

    public class LevelTests : LevelPlay
    {
        [Fact]
        public void J11_LevelIntroStagesTheLevel()
        {
            NewProfile(0, Unlocked);
            Logic.LoadLevel(LevelIDs.A02);
            Engine.Run(3f);
            Assert.Equal("A02", Application.loadedLevelName);
            Assert.Equal("50", Find("CoffeeCount").GetComponent<Text>().text);
            Assert.Equal("CHAPTER I - LEVEL 2", Find("LevelInfo").GetComponent<Text>().text);
            Assert.Equal(4.5f, Camera.main.orthographicSize, 2);
            Assert.Equal(new Vector2(60f, 1020f), ((RectTransform)Find("Canvas_Pause").transform).anchoredPosition);
            Assert.Null(Find("TowerSlot4"));
            Assert.Null(Find("PowerSlot2"));
            Assert.Empty(Engine.Errors);
        }

        // A level whose camera holds CameraSettings of a type other than Title zooms as one without them.
        [Fact]
        public void ALevelsOwnCameraSettingsKeepTheIntroZoom()
        {
            Engine.RegisterScene("A02", () =>
            {
                Example.GameLogicObject.Ensure();
                Example.LevelScene.Build("A02");
                Camera.main.gameObject.AddComponent<CameraSettings>().sceneType = SceneType.Level;
            });
            Enter();
            Assert.Equal(4.5f, Camera.main.orthographicSize, 2);
        }

        // A01 opens with the CEO's talk; the zoom after it starts the level, once.
        [Fact]
        public void J29_AnIntroDialogueRunsBeforeTheLevelStartsOnce()
        {
            NewProfile(0, Unlocked);
            int started = 0;
            Logic.onLevelStartedEvent += () => started++;
            Logic.LoadLevel(LevelIDs.A01);
            Engine.Run(1f);
            Assert.NotNull(Find("Intro_CEO(Clone)"));
            Assert.True(RunUntil(() => Find("Canvas_Dialogue_Touch") == null, 3f));
            Assert.Equal(0, started);
            Assert.True(RunUntil(() => started > 0, 4f));
            Engine.Run(3f);
            Assert.Equal(1, started);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J13_LevelStartMakesSlotsUsableAndStartsWaves()
        {
            Enter();
            Assert.True(Find("TowerSlot0").GetComponent<Button>().interactable);
            Assert.True(Find("PowerSlot0").GetComponent<Button>().interactable);
            Assert.True(RunUntil(() => Enemies.Length > 0, 5f));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J25_PauseFreezesTheLevelAndResumeGoesOn()
        {
            Enter();
            Assert.True(RunUntil(() => Enemies.Length > 0, 5f));
            GameObject enemy = Enemies[0];
            Do("tap PauseButton");
            Engine.Run(1.5f);
            float x = enemy.transform.position.x;
            Engine.Run(1f);
            Assert.True(Logic.pauseManager.IsPaused);
            Assert.Equal(x, enemy.transform.position.x);
            Do("tap PauseResumeButton");
            Engine.Run(1.5f);
            Assert.False(Logic.pauseManager.IsPaused);
            Assert.Null(Find("PauseMenu(Clone)"));
            Engine.Run(0.5f);
            Assert.True(enemy.transform.position.x < x);
            // Two presses at once on the open menu close it once: the game goes on, no menu.
            Do("tap PauseButton");
            Engine.Run(1.5f);
            Engine.Tap(Find("PauseButton"));
            Engine.Tap(Find("PauseButton"));
            Engine.Run(2f);
            Assert.False(Logic.pauseManager.IsPaused);
            Assert.Null(Find("PauseMenu(Clone)"));
            Assert.Empty(Engine.Errors);
        }

        // Slots left after the level's init: 4, 5 with the upgrade, fewer when fewer are unlocked; the level's value wins.
        [Theory]
        [InlineData(LevelIDs.A02, "Tower_HR_Junior,Tower_Guard,Tower_CEO,Tower_Coffee_Express,Tower_Cleaning_Lady,Tower_HR_Manager", 4)]
        [InlineData(LevelIDs.A02, "Tower_HR_Junior,Tower_Guard,Tower_CEO,Tower_Coffee_Express,Tower_Cleaning_Lady,Tower_HR_Manager,Upgrade_Tower_Slot", 5)]
        [InlineData(LevelIDs.A02, "Tower_HR_Junior,Tower_Guard,Upgrade_Tower_Slot", 2)]
        [InlineData(LevelIDs.A01, "Tower_HR_Junior,Tower_Guard,Upgrade_Tower_Slot", 1)]
        public void TowerSlotsFollowUpgradeUnlocksAndLevel(LevelIDs level, string tokens, int slots)
        {
            NewProfile(0, tokens.Split(','));
            Logic.LoadLevel(level);
            Engine.Run(0.5f);
            Assert.Equal(slots, Logic.towerManager.GetMaxSlots());
            Assert.Equal(slots, GameObject.FindGameObjectsWithTag("TowerButton").Length);
        }

        // Power slots: 2, one more per slot upgrade, no more than the unlocked powers; the level's value wins.
        [Theory]
        [InlineData(LevelIDs.A02, "Powerup_Statue,Powerup_Heal,Powerup_Delete", 2)]
        [InlineData(LevelIDs.A02, "Powerup_Statue,Powerup_Heal,Powerup_Delete,Upgrade_Power_Slot_1", 3)]
        [InlineData(LevelIDs.A02, "Powerup_Statue,Powerup_Heal,Upgrade_Power_Slot_1,Upgrade_Power_Slot_2", 2)]
        [InlineData(LevelIDs.A01, "Powerup_Statue,Powerup_Heal,Upgrade_Power_Slot_1", 0)]
        public void PowerSlotsFollowUpgradesUnlocksAndLevel(LevelIDs level, string tokens, int slots)
        {
            NewProfile(0, tokens.Split(','));
            Logic.LoadLevel(level);
            Engine.Run(0.5f);
            Assert.Equal(slots, Logic.powerupManager.GetMaxSlots());
            Assert.Equal(slots, GameObject.FindGameObjectsWithTag("PowerupButton").Count(b => b.name.StartsWith("PowerSlot")));
        }

        // Start coffee: 50 (J11), 100 or 150 with the upgrades, or the level's own amount whatever the upgrades.
        [Theory]
        [InlineData(LevelIDs.A02, "Upgrade_Coffee_50", 100)]
        [InlineData(LevelIDs.A02, "Upgrade_Coffee_50,Upgrade_Coffee_100", 150)]
        [InlineData(LevelIDs.A01, "Upgrade_Coffee_100", 70)]
        public void StartCoffeeFollowsUpgradesUnlessTheLevelSetsIt(LevelIDs level, string tokens, int coffee)
        {
            NewProfile(0, tokens.Split(','));
            Logic.LoadLevel(level);
            Engine.Run(0.5f);
            Assert.Equal(coffee, Coffee);
        }

        [Fact]
        public void Level05LocksTheSlotsAddsCoffeeAndPlacesWorkers()
        {
            Enter(LevelIDs.A05);
            Engine.Run(3f); // the first wave places the workers, after its 1 s delay
            Assert.Equal(1050, Coffee);
            Assert.False(Find("TowerSlot0").GetComponent<Button>().interactable);
            Assert.Equal("Tower_Cleaning_Lady(Clone)", Tile(2, 2).tower.name);
            Assert.Empty(Engine.Errors);
        }
    }
}
