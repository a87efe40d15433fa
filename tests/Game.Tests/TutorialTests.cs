using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The tutorials' steps (J28).</summary>
    public class TutorialTests : LevelPlay
    {
        static string Tutorial => Logic.waveManager.tutorialText.text;

        // Hire at the pointer, collect coffee past 60, then the pop-up pauses until it is tapped.
        [Fact]
        public void J28_TutorialStepsGuideHiringCollectingAndPause()
        {
            Enter(LevelIDs.A01);
            Assert.True(RunUntil(() => Tutorial == Logic.textManager.GetString("tut_a01_1"), 3f));
            Assert.True(Child(Child(Find("TowerSlot0"), "HintHolder"), "Pointer").GetComponent<Image>().enabled);
            Place(0, 2, 1);
            Assert.True(RunUntil(() => Tutorial == Logic.textManager.GetString("tut_a01_2"), 3f));
            Assert.True(Logic.coffeSpawner.enabled);
            Assert.True(RunUntil(() => ((RectTransform)Find("Canvas_Counter_Coffee").transform).anchoredPosition.y == 1020f, 2f));
            Assert.True(RunUntil(() => Find("Coffee(Clone)") != null, 8f));
            Engine.Run(0.5f); // it falls into view
            Do("tap Coffee(Clone)");
            Assert.True(RunUntil(() => Logic.waveManager.ActiveWave.name == "Tut_A01_Enemies", 3f));
            Engine.Run(1f);
            Do("tap PauseObject");  // not shown yet: the tap does not reach it
            Assert.NotNull(Find("PauseObject"));
            Assert.True(RunUntil(() => Logic.pauseManager.IsPaused, 8f));
            Assert.True(RunUntil(() => Tutorial == Logic.textManager.GetString("tut_a01_3"), 2f));
            Do("tap Tile_4_8");  // beside the pop-up: the game stays paused
            Assert.True(Logic.pauseManager.IsPaused);
            Do("tap PauseObject");
            Engine.Run(0.5f);
            Assert.False(Logic.pauseManager.IsPaused);
            Assert.Empty(Engine.Errors);
        }

        static string ActiveWave => Logic.waveManager.ActiveWave == null ? null : Logic.waveManager.ActiveWave.name;

        /// <summary>The level loaded, with its tutorial steps laid out but not yet started.</summary>
        static TutorialWave Load(LevelIDs level, string step)
        {
            NewProfile(0, Unlocked);
            Logic.LoadLevel(level);
            Engine.Run(0.1f);
            return Find(step).GetComponent<TutorialWave>();
        }

        // A step left with coffee and money amounts of 0 (as the inspector leaves them) waits for its own check.
        [Fact]
        public void AStepWithAmountsOfZeroWaitsForItsOwnCheck()
        {
            TutorialWave hire = Load(LevelIDs.A01, "Tut_A01_Hire");
            hire.coffeAmount = hire.moneyAmount = 0;
            Assert.True(RunUntil(() => Tutorial == Logic.textManager.GetString("tut_a01_1"), 10f));
            Engine.Run(2f);
            Assert.Equal("Tut_A01_Hire", ActiveWave);
            Place(0, 2, 1);
            Assert.True(RunUntil(() => ActiveWave == "Tut_A01_Coffee", 3f));
        }

        // A03 with a step that waits for the HR junior's slot: deselecting the slot at the hire step goes back to it.
        [Fact]
        public void DeselectingTheSlotGoesBackAStep()
        {
            TutorialWave colleague = Load(LevelIDs.A03, "Tut_A03_Colleague");
            colleague.waveDuration = 0f;
            colleague.checkTowerSelection = 2;
            Find("Tut_A03_Hire").GetComponent<TutorialWave>().towerDeselectionReverseWave = 2;
            Assert.True(RunUntil(() => ActiveWave == "Tut_A03_Colleague" && Tile(2, 0).isTaken, 15f));
            Do("tap TowerSlot1");
            Assert.True(RunUntil(() => ActiveWave == "Tut_A03_Hire", 2f));
            Do("tap Tile_2_0");  // taken: the selection drops
            Assert.True(RunUntil(() => ActiveWave == "Tut_A03_Colleague", 2f));
            Assert.Empty(Engine.Errors);
        }

        // A08 opens with the encyclopedia's step: it holds the waves until the player has closed the encyclopedia.
        [Fact]
        public void TheA08StepWaitsForTheEncyclopediaToBeClosed()
        {
            EncyclopediaResumeButton.encyclopediaClosed = false; // as when the program starts
            Enter(LevelIDs.A08, tokens: Unlocked.Append("Upgrade_Encyclopedia").ToArray());
            Engine.Run(5f);
            Assert.Equal("Tut_A08_Encyclopedia", Logic.waveManager.ActiveWave.name);
            Do("tap Canvas_Button_Enc");
            Engine.Run(3f);
            Do("tap Button_Resume");
            Assert.True(RunUntil(() => Logic.waveManager.ActiveWave.name != "Tut_A08_Encyclopedia", 3f));
        }
    }
}
