/*
 * Tests the cheat and debug buttons on the map. Each test saves a profile named Ann through
 * TitleTests.Saved, loads _MAP and presses the buttons with Do commands: a tap, a hold given in
 * seconds, or a gamepad axis. It then advances time with Engine.Run and reads the profile, the
 * Logic flags, the loaded scene name or an object's position. The hold test is a theory, so one
 * method checks both sides of the three-second limit. Both gamepad tests reach the test scene X01
 * the same way, by holding Button_TestScene for 3.5 seconds.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The map's cheat and debug buttons (J31).</summary>
    public class CheatTests : Play
    {
        [Fact]
        public void J31_CheatButtonOpensLevels1To30()
        {
            TitleTests.Saved("Ann");
            Load("_MAP");
            Do("tap Button_Cheat");
            Engine.Run(0.5f);
            ProfileManager pm = Logic.profileManager;
            // Levels are read by their enum number, so this covers the LevelIDs values 1 to 30,
            // and each must end up completed with three stars.
            for (int i = 1; i <= 30; i++)
            {
                Assert.True(pm.GetLevelBool((LevelIDs)i, LevelInfoTokens.Completed));
                Assert.Equal(3, (int)pm.GetLevelInteger((LevelIDs)i, LevelInfoTokens.Stars));
            }
            Assert.NotNull(Find("Cup_B15"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J31_LevelSkipperFlipsSkipping()
        {
            TitleTests.Saved("Ann");
            Load("_MAP");
            Do("tap Button_LevelSkipper");
            Assert.True(Logic.skippingLevelsEnabled);
            // The button turns green while skipping is on, and the second tap turns the flag off
            // again.
            Assert.Equal(Color.green, Find("Button_LevelSkipper").GetComponent<Image>().color);
            Do("tap Button_LevelSkipper");
            Assert.False(Logic.skippingLevelsEnabled);
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData(3.5f, "X01")]
        [InlineData(1f, "_MAP")]
        public void J31_HoldingTheTestButtonOverThreeSecondsLoadsX01(float seconds, string scene)
        {
            TitleTests.Saved("Ann");
            Load("_MAP");
            // The invariant culture keeps the decimal point, so 3.5 is sent as "3.5" even where
            // the local culture would write "3,5".
            Do("hold Button_TestScene " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Engine.Run(0.2f);
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J31_TestSceneStartsItsWavesAndTheGamepadMovesTheCursor()
        {
            TitleTests.Saved("Ann");
            Load("_MAP");
            Do("hold Button_TestScene 3.5");
            Engine.Run(2f);
            // The test scene does not start a wave by itself; Wave_1 becomes active only once
            // Button_Start is tapped.
            Assert.Null(Logic.waveManager.ActiveWave);
            Do("tap Button_Start");
            Assert.Equal("Wave_1", Logic.waveManager.ActiveWave.name);
            RectTransform cursor = (RectTransform)Find("XboxCursor").transform;
            Do("axis XboxLSH 1");
            Assert.True(cursor.anchoredPosition.x > 0f);
            Engine.Run(3f);
            Assert.Null(Find("OptMenu"));
            Assert.Empty(Engine.Errors);
        }

        // With the view away from the world's origin, the stick still stops the cursor at the view's edge.
        [Fact]
        public void TheGamepadCursorStaysInAViewAwayFromTheOrigin()
        {
            TitleTests.Saved("Ann");
            Load("_MAP");
            Do("hold Button_TestScene 3.5");
            Engine.Run(2f);
            // The camera and the canvas move together by 20 units, so the left edge of the view is
            // no longer near world x 0.
            Vector3 away = new Vector3(20f, 0f, 0f);
            Camera.main.transform.position += away;
            Find("Canvas").transform.position += away;
            Do("axis XboxLSH -1");
            Engine.Run(3f);
            var corners = new Vector3[4];
            ((RectTransform)Find("XboxCursor").transform).GetWorldCorners(corners);
            Assert.True(corners[0].x >= Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 1f)).x);
        }
    }
}
