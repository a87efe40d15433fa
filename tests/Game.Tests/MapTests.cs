/*
 * Tests the map scene. Each test writes level flags into a fresh saved profile, loads "_MAP", runs
 * engine time, and then checks the animation flags, cup scales, the map's offset or the scene that
 * loads. Taps go through the host's typed commands. The map's reveal animation must finish before
 * a cup tap is accepted, so tests that tap first poll with RunUntil on an Animated flag or on
 * MapManager.IsAnimating.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The map: progress shown after a level (J9), choosing a level and leaving (J10).</summary>
    public class MapTests : Play
    {
        /// <summary>
        /// Goes through Logic on every read, so it reaches the profile manager of the GameLogic
        /// singleton now alive, not a cached one.
        /// </summary>
        static ProfileManager Pm { get { return Logic.profileManager; } }

        /// <summary>A profile that has just won A01 with two stars, A02 opened but not yet shown.</summary>
        static void A01WonWithTwoStars()
        {
            // Saved hands back the profile manager, and the flags are written before the map loads
            // so that the map reads them when it starts.
            ProfileManager pm = TitleTests.Saved("Ann");
            pm.SetLevelBool(LevelIDs.A01, LevelInfoTokens.Completed, true);
            pm.SetLevelInteger(LevelIDs.A01, LevelInfoTokens.Stars, 2);
            // A02 is made available without its AvailableAnimated flag, which is the flag J09
            // waits for the map to set.
            pm.SetLevelBool(LevelIDs.A02, LevelInfoTokens.Available, true);
        }

        [Fact]
        public void J09_MapShowsTheStarsWonAndRevealsTheNextLevel()
        {
            A01WonWithTwoStars();
            Load("_MAP", 0.2f);
            // At 0.2 s the reveal has not run yet, so the A02 cup is still at zero scale; later it
            // should reach scale one.
            Assert.Equal(Vector3.zero, Find("Cup_A02").transform.localScale);
            Assert.True(RunUntil(() => Pm.GetLevelBool(LevelIDs.A02, LevelInfoTokens.AvailableAnimated), 5f));
            Engine.Run(0.5f);
            Assert.True(Pm.GetLevelBool(LevelIDs.A01, LevelInfoTokens.CompletedAnimated));
            Assert.True(Pm.GetLevelBool(LevelIDs.A01, LevelInfoTokens.Star1Animated));
            Assert.True(Pm.GetLevelBool(LevelIDs.A01, LevelInfoTokens.Star2Animated));
            // Only two stars were set, so the third star's flag stays false.
            Assert.False(Pm.GetLevelBool(LevelIDs.A01, LevelInfoTokens.Star3Animated));
            Assert.Equal(Vector3.one, Find("Cup_A02").transform.localScale);
            // A03 was never marked available, and the test expects no object for it.
            Assert.Null(Find("Level_A03"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J10_ChoosingALevelOnTheMapLoadsIt()
        {
            A01WonWithTwoStars();
            Load("_MAP");
            // Waits out the reveal, since cup taps made while the map animates are ignored.
            Assert.True(RunUntil(() => !Object.FindObjectOfType<MapManager>().IsAnimating, 5f));
            Do("tap Cup_A02");
            Assert.True(RunUntil(() => Application.loadedLevelName == "A02", 3f));
            Assert.Equal(LevelIDs.A02, Logic.CurrentLevelDescriptor.levelID);
            // The level is stored as its integer value under LastLoadedLevel, the same key the
            // offset test writes.
            Assert.Equal((int)LevelIDs.A02, Pm.GetInteger("LastLoadedLevel"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void CupTapsAreIgnoredWhileTheMapAnimates()
        {
            A01WonWithTwoStars();
            Load("_MAP", 0.2f);
            // The tap comes 0.2 s in, during the reveal; 1.5 s later the scene is still "_MAP".
            Do("tap Cup_A01");
            Engine.Run(1.5f);
            Assert.Equal("_MAP", Application.loadedLevelName);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void BackLeavesTheMapForTheTitle()
        {
            TitleTests.Saved("Ann");
            Load("_MAP");
            Do("tap Button_Back");
            Assert.True(RunUntil(() => Application.loadedLevelName == "_TITLE", 3f));
            Assert.NotNull(Find("Button_Play"));
            Assert.Empty(Engine.Errors);
        }

        // A01 open without its reveal shown has no previous level to wait for: its cup shows and a tap loads it.
        [Fact]
        public void AFirstLevelWhoseRevealWasNotShownStillLoads()
        {
            // Clears A01's reveal flag on the newly saved profile, so the map has a first level
            // with no reveal shown.
            TitleTests.Saved("Ann").SetLevelBool(LevelIDs.A01, LevelInfoTokens.AvailableAnimated, false);
            Load("_MAP");
            Assert.Equal(Vector3.one, Find("Cup_A01").transform.localScale);
            Do("tap Cup_A01");
            Assert.True(RunUntil(() => Application.loadedLevelName == "A01", 3f));
        }

        // At either offset the cups lie on screen and a tap loads the level.
        [Theory]
        [InlineData(LevelIDs.A15, 0f)]
        [InlineData(LevelIDs.B01, -212f)]
        public void MapOpensAtThePartOfTheLastLevel(LevelIDs last, float x)
        {
            // Example: A15 as the last level leaves the map at x 0, and B01 shifts it to x -212;
            // either way the A01 cup can still be tapped.
            TitleTests.Saved("Ann").SetInteger("LastLoadedLevel", (int)last);
            Load("_MAP");
            Assert.Equal(x, Find("Map").GetComponent<RectTransform>().anchoredPosition.x);
            Do("tap Cup_A01");
            Assert.True(RunUntil(() => Application.loadedLevelName == "A01", 3f));
            Assert.Empty(Engine.Errors);
        }
    }
}
