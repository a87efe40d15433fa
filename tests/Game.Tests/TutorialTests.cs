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
