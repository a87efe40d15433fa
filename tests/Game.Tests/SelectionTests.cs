using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The selection screen (J12): more towers or powers unlocked than slots, picked before the level starts.</summary>
    public class SelectionTests : LevelPlay
    {
        bool started;

        /// <summary>A02 with HR Manager and Special beside the four towers and two powers: the selection screen waits.</summary>
        void ToSelection(params TowerTypes[] preselected)
        {
            NewProfile(0, Unlocked.Append("Tower_HR_Manager").Append("Powerup_Special").ToArray());
            Logic.levels.First(l => l.levelID == LevelIDs.A02).preselectedTowers = preselected;
            Logic.onLevelStartedEvent += () => started = true;
            Logic.LoadLevel(LevelIDs.A02);
            Assert.True(RunUntil(() => Find("Selector_HR_Manager")?.GetComponent<Button>().interactable == true, 6f));
        }

        /// <summary>Taps the selectors in turn and lets them move into their slots.</summary>
        static void Pick(params string[] names)
        {
            foreach (string n in names)
                Do("tap Selector_" + n);
            Engine.Run(0.5f);
        }

        static bool ContinueOpen => Find("Button_Continue").GetComponent<Button>().interactable;
        static TowerTypes TowerIn(int slot) => Find("TowerSlot" + slot).GetComponent<TowerButton>().towerDescriptor.towerType;
        static PowerupTypes PowerIn(int slot) => Find("PowerSlot" + slot).GetComponent<PowerSlot>().powerup.powerupType;

        [Fact]
        public void J12_PickedTowersAndPowersFillTheSlotsInOrder()
        {
            ToSelection();
            Pick("HR_Manager", "Coffee_Express", "Guard", "Cleaning_Lady", "Special", "Statue");
            Assert.True(ContinueOpen);
            Do("tap Button_Continue");
            Assert.True(RunUntil(() => started, 5f));
            Assert.Equal(new[] { TowerTypes.HR_Manager, TowerTypes.Coffee_Express, TowerTypes.Guard, TowerTypes.Cleaning_Lady },
                Enumerable.Range(0, 4).Select(TowerIn));
            Assert.Equal(new[] { PowerupTypes.Special, PowerupTypes.Statue }, Enumerable.Range(0, 2).Select(PowerIn));
            Assert.Null(Find("Selector_HR_Junior"));
            Assert.Empty(Engine.Errors);
        }

        // A second tap takes a tower back (the rest close up, Continue locks); with the slots full a tap does nothing;
        // an icon only shows the info.
        [Fact]
        public void ASecondTapTakesATowerBackAndFullSlotsTakeNoMore()
        {
            ToSelection();
            Pick("HR_Junior", "Coffee_Express", "Guard", "HR_Manager", "Heal", "Statue");
            Assert.True(ContinueOpen);
            Pick("Cleaning_Lady");
            Assert.Equal(4, Logic.towerManager.towerSelectors.Count);
            Pick("HR_Junior");
            Assert.False(ContinueOpen);
            Do("tap Icon_HR_Junior");
            Assert.Equal("HR Junior", Find("Name").GetComponent<Text>().text);
            Pick("Cleaning_Lady");
            Assert.True(ContinueOpen);
            Do("tap Button_Continue");
            Assert.True(RunUntil(() => started, 5f));
            Assert.Equal(new[] { TowerTypes.Coffee_Express, TowerTypes.Guard, TowerTypes.HR_Manager, TowerTypes.Cleaning_Lady },
                Enumerable.Range(0, 4).Select(TowerIn));
        }

        // Without a Coffee Express Continue warns: Yes starts the level with the towers picked, Back returns to the screen.
        [Theory]
        [InlineData("Button_Yes", true)]
        [InlineData("Button_Back", false)]
        public void ContinueWithoutCoffeeExpressWarnsFirst(string answer, bool starts)
        {
            ToSelection();
            Pick("HR_Junior", "Guard", "HR_Manager", "Cleaning_Lady", "Heal", "Statue");
            Do("tap Button_Continue");
            Assert.NotNull(Find("CanvasLackCoffeeExpress(Clone)"));
            Assert.False(started);
            Do("tap " + answer);
            Engine.Run(3f);
            Assert.Null(Find("CanvasLackCoffeeExpress(Clone)"));
            Assert.Equal(starts, started);
            Assert.Equal(!starts, Find("Selector_Guard") != null);
            Assert.Empty(Engine.Errors);
        }

        // With all twelve workers owned the last two selectors are on screen as well.
        [Fact]
        public void TheLastTwoOfTwelveWorkersCanBePicked()
        {
            NewProfile(0, System.Enum.GetNames(typeof(TowerTypes)).Skip(1).Select(t => "Tower_" + t).Append("Powerup_Statue").ToArray());
            Logic.LoadLevel(LevelIDs.A02);
            Assert.True(RunUntil(() => Find("Selector_CEO")?.GetComponent<Button>().interactable == true, 6f));
            Pick("CEO", "Super_Coffee_Express");
            Assert.Equal(2, Logic.towerManager.towerSelectors.Count);
        }

        // A level's preselected tower takes the first slot at once and cannot be taken back.
        [Fact]
        public void APreselectedTowerHoldsTheFirstSlot()
        {
            ToSelection(TowerTypes.Guard);
            Pick("Guard", "Coffee_Express", "HR_Junior", "Cleaning_Lady", "Heal", "Statue");
            Assert.Equal(4, Logic.towerManager.towerSelectors.Count);
            Do("tap Button_Continue");
            Assert.True(RunUntil(() => started, 5f));
            Assert.Equal(new[] { TowerTypes.Guard, TowerTypes.Coffee_Express, TowerTypes.HR_Junior, TowerTypes.Cleaning_Lady },
                Enumerable.Range(0, 4).Select(TowerIn));
        }
    }
}
