/*
 * Plays levels to their end and checks what the end leaves behind. Losing shows Canvas_Loose, and
 * a tap retries the level. A defended win saves the stars, the prize, the money and the next
 * level. Winning every level in order hands out every reward, and a lost table or worker lowers
 * the star count. The tests start through LevelPlay helpers such as Enter, Defend and Place, then
 * use RunUntil with a time limit in seconds to wait for a condition.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EndTests : LevelPlay
    {
        [Fact]
        public void J18_AnEnemyAtTheHouseLosesAndATapRetries()
        {
            Enter();
            // No worker is placed, so within 40 seconds an enemy reaches the house and the lose
            // canvas appears.
            Assert.True(RunUntil(() => Find("Canvas_Loose(Clone)") != null, 40f));
            Engine.Run(3f);
            Do("tap Tile_2_2");
            Engine.Run(0.5f);
            Assert.Equal("A02", Application.loadedLevelName);
            Assert.Null(Find("Canvas_Loose(Clone)"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J24_WinALevelSavesStarsPrizeAndGoesToTheMap()
        {
            Enter(money: 900, tokens: new[] { "Tower_HR_Junior", "Tower_Coffee_Express", "Tower_Cleaning_Lady", "Tower_Guard", "Upgrade_Coffee_100" });
            Defend();
            Assert.True(RunUntil(() => Logic.waveManager.ActiveWave.name == "Wave_TapToContinue(Clone)", 40f));
            Do("tap Tile_2_4");
            Assert.True(RunUntil(() => Application.loadedLevelName == "_MAP", 20f));
            ProfileManager pm = Logic.profileManager;
            Assert.True(pm.GetLevelBool(LevelIDs.A03, LevelInfoTokens.Available));
            Assert.True(pm.GetLevelBool(LevelIDs.A02, LevelInfoTokens.Completed));
            Assert.Equal(3, (int)pm.GetLevelInteger(LevelIDs.A02, LevelInfoTokens.Stars));
            Assert.True(pm.GetBool("Powerup_Statue"));
            // The profile starts with 900 money and must end with 1050, so the win adds 150, takes
            // the total past 1000 and must leave Money1000 set.
            Assert.Equal(1050, pm.GetInteger(TokenTypes.Money));
            Assert.True(pm.GetBool(TokenTypes.Money1000));
            Assert.Empty(Engine.Errors);
        }

        // The reward window of each first win (the last level has none), A01 to B15 in order, gives every worker, special, power and upgrade; the
        // encyclopedia is there before A08 (its tutorial) and the binoculars before A12.
        [Fact]
        public void WinningA01ToB15GivesEveryWorkerSpecialPowerAndUpgrade()
        {
            NewProfile(0);
            ProfileManager pm = Logic.profileManager;
            GameObject reward = Logic.GlobalDescriptor.commonWaves.reward.GetComponent<Wave>().instantiatePrefabs[0];
            foreach (LevelIDs id in Enum.GetValues(typeof(LevelIDs)))
            {
                // These flags are checked before each level is loaded, so they show only the
                // rewards already given: the encyclopedia is held from A08 on and the binoculars
                // from A12 on.
                Assert.Equal(id > LevelIDs.A07, (bool)pm.GetBool(TokenTypes.Upgrade_Encyclopedia));
                Assert.Equal(id > LevelIDs.A11, (bool)pm.GetBool(TokenTypes.Upgrade_Binoculars));
                if (id == LevelIDs.X01)
                    break;
                Logic.LoadLevel(id);
                Engine.Step();
                // Only a level whose waves include Wave_Reward gets a window. The window is built
                // by hand from the reward wave's first prefab and stepped once before
                // ShowRewardDescription is called.
                if (!Logic.waveManager.Waves.Cast<Transform>().Any(t => t.name == "Wave_Reward(Clone)"))
                    continue;
                PrizeRewardEvents window = UnityEngine.Object.Instantiate(reward).GetComponent<PrizeRewardEvents>();
                Engine.Step();
                window.ShowRewardDescription();
            }
            foreach (TokenTypes token in Enum.GetValues(typeof(TokenTypes)))
                if (new[] { "Tower_", "Powerup_", "Upgrade_" }.Any(token.ToString().StartsWith))
                    Assert.True(pm.GetBool(token), token.ToString());
            Assert.Empty(Engine.Errors);
        }

        // A star for the tables, the balloon and the workers: the first wave's hipster at its row's table and a lost
        // worker leave one.
        [Fact]
        public void TakenTableAndDestroyedTowerCostAStarEach()
        {
            Enter();
            Place(0, 2, 0);
            Assert.Equal(3, Logic.starManager.GetNumStars());
            Assert.True(RunUntil(() => Find("Table_1").GetComponent<TableTaken>().isTaken, 30f));
            Assert.Equal(2, Logic.starManager.GetNumStars());
            // A freed tile means the worker placed at row 2, column 0 was destroyed, which costs a
            // second star and leaves 1.
            Assert.True(RunUntil(() => !Tile(2, 0).isTaken, 20f));
            Assert.Equal(1, Logic.starManager.GetNumStars());
        }
    }
}
