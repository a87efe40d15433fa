using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The waves of a level and the boss fights of A15 and B15 (J23, J30).</summary>
    public class BossTests : LevelPlay
    {
        static string ActiveWave => Logic.waveManager == null || Logic.waveManager.ActiveWave == null ? null : Logic.waveManager.ActiveWave.name;

        // A15: the towers hit the boss; brought near its first threshold (300 of 400), their fire takes it to phase B.
        [Fact]
        public void J23_TheBossComesWithItsWaveAndChangesPhaseUnderFire()
        {
            Enter(LevelIDs.A15);
            Logic.coffeManager.IncreaseCoffee(1000);
            Place(1, 2, 2);
            Place(2, 2, 1);
            while (ActiveWave != "Wave_BossAppears")
            {
                Logic.waveManager.forceActivate = true;
                Engine.Run(0.1f);
            }
            Assert.True(RunUntil(() => Find("Enemy_BossA(Clone)") != null, 3f));
            Assert.Equal("Wave_BossAppears", ActiveWave);
            GameObject boss = Find("Enemy_BossA(Clone)");
            EnemyHealth health = boss.GetComponent<EnemyHealth>();
            Assert.True(RunUntil(() => health.health < 400, 10f));
            health.ConsumeHealth((int)health.health - 301);
            Assert.True(RunUntil(() => ActiveWave == "Wave_Boss_B", 20f));
            Assert.True(health.health < 300);
            Assert.True(Child(boss, "PhaseB").activeSelf);
            Assert.False(Child(boss, "PhaseA").activeSelf);
            Assert.Empty(Engine.Errors);
        }

        /// <summary>A15 with a worker on the top row, out of the boss's row, up to its boss, whose phase A makes only
        /// the picks given.</summary>
        static GameObject BossA(StageEntry phaseA)
        {
            Enter(LevelIDs.A15);
            Logic.coffeManager.IncreaseCoffee(1000);
            Place(1, 0, 1);
            while (ActiveWave != "Wave_BossAppears")
            {
                Logic.waveManager.forceActivate = true;
                Engine.Run(0.1f);
            }
            Assert.True(RunUntil(() => Find("Enemy_BossA(Clone)") != null, 3f));
            BossLogic logic = Find("Enemy_BossA(Clone)").GetComponent<BossLogic>();
            logic.stageLogic = logic.stageLogic.Select((e, i) => i == 0 ? phaseA : e).ToArray();
            return logic.gameObject;
        }

        // A throw of two apples aims both at the worker's tile, then ends.
        [Fact]
        public void TheBossThrowsEveryAppleOfItsCount()
        {
            GameObject boss = BossA(new StageEntry { healthTreshold = 300, throwChance = 1f });
            BossJukeboxThrow thrower = boss.GetComponentInChildren<BossJukeboxThrow>();
            thrower.shootCount = 2;
            bool started = false, stopped = false;
            thrower.stateStartEvent += caller => started = true;
            thrower.stateStopEvent += caller => stopped = true;
            Assert.True(RunUntil(() => started, 15f));
            boss.GetComponentInChildren<BossJukeboxEvents>().ThrowApple(); // the first apple of a clip that throws two
            Assert.True(RunUntil(() => stopped, 2f));
            Assert.Empty(Engine.Errors);
        }

        // The statue hint shown when the boss sets off to fall goes when it falls; the hint after it stays.
        [Fact]
        public void TheFallsStatueHintGoesWhenTheBossFalls()
        {
            GameObject boss = BossA(new StageEntry { healthTreshold = 300, fallChance = 1f, walkLeft = 1f });
            BossJukeboxFall fall = boss.GetComponentInChildren<BossJukeboxFall>();
            fall.statueHintPrefab = new GameObject("StatueHint");
            fall.statueHintOffPrefab = new GameObject("StatueHintOff");
            Assert.True(RunUntil(() => Find("StatueHint(Clone)") != null, 15f));
            Assert.True(RunUntil(() => Find("StatueHintOff(Clone)") != null, 10f));
            Assert.Null(Find("StatueHint(Clone)"));
            Assert.Empty(Engine.Errors);
        }

        // The level skipper leaves only the common waves: B15 is won at once and its last wave loads the outro.
        [Fact]
        public void J30_WinningB15LoadsTheOutro()
        {
            NewProfile(0, Unlocked);
            Logic.skippingLevelsEnabled = true;
            Logic.LoadLevel(LevelIDs.B15);
            Assert.True(RunUntil(() => ActiveWave == "Wave_TapToContinue(Clone)" && Logic.waveManager.ActiveWave.isActivated, 15f));
            Do("tap Tile_2_4");
            Assert.True(RunUntil(() => Application.loadedLevelName == "_OUTRO", 20f));
            Assert.Empty(Engine.Errors);
        }

        const string End = " KillAll Congratulations TapToContinue ShowPrize";
        const string Leave = " Final SetTriggers ShowLoading LoadLevel";

        // The common waves around the level's own: start and progress first (unless the level says not), the invasion
        // before the last own wave (not on *15), the reward only on a first win of a level that is not the last.
        [Theory]
        [InlineData(LevelIDs.A02, "", "StartLevel LevelProgress 1 HipsterInvasion 2" + End + " Reward" + Leave)]
        [InlineData(LevelIDs.A02, "completed", "StartLevel LevelProgress 1 HipsterInvasion 2" + End + Leave)]
        [InlineData(LevelIDs.A02, "skipping", "StartLevel LevelProgress HipsterInvasion" + End + " Reward" + Leave)]
        [InlineData(LevelIDs.A02, "no start wave", "1 HipsterInvasion 2" + End + " Reward" + Leave)]
        [InlineData(LevelIDs.B15, "", "StartLevel LevelProgress 1 2 3 4 BossAppears Boss_A Boss_B Boss_C Boss_D BossEnd" + End
            + " Final SetTriggers ShowLoading LoadOutro")]
        public void CommonWavesFollowTheLevelAndItsProgress(LevelIDs level, string mode, string waves)
        {
            NewProfile(0, Unlocked);
            Logic.profileManager.SetLevelBool(level, LevelInfoTokens.Completed, mode == "completed");
            Logic.skippingLevelsEnabled = mode == "skipping";
            Logic.LoadLevel(level);
            Logic.CurrentLevelDescriptor.dontUseStartWave = mode == "no start wave";
            Engine.Run(0.2f);
            Assert.Equal(waves, string.Join(" ", Logic.waveManager.Waves.Cast<Transform>().Select(t => t.name.Replace("Wave_", "").Replace("(Clone)", ""))));
        }

        // Only the boss levels keep the boss panel, in place of the progress bar.
        [Theory]
        [InlineData(LevelIDs.A02, false)]
        [InlineData(LevelIDs.A15, true)]
        public void OnlyBossLevelsKeepTheBossPanel(LevelIDs level, bool boss)
        {
            NewProfile(0, Unlocked);
            Logic.LoadLevel(level);
            Engine.Run(3f);
            Assert.Equal(boss, GameObject.FindWithTag(Tags.UI_Tween_Boss.ToString()) != null);
            Assert.Equal(!boss, GameObject.FindWithTag(Tags.UI_Tween_Progress.ToString()) != null);
        }

        // The kill-all wave holds the win while any enemy lives, then locks the tower slots.
        [Fact]
        public void KillAllWaitsForEveryEnemyThenLocksTheSlots()
        {
            NewProfile(0, Unlocked);
            Logic.skippingLevelsEnabled = true;
            Logic.LoadLevel(LevelIDs.A02);
            Engine.Run(0.2f);
            EnemyHealth enemy = Object.Instantiate(Logic.CurrentEnemyDatabase[(int)EnemyTypes.Basic], Find("Spawner2").transform.position,
                Quaternion.identity).GetComponent<EnemyHealth>();
            Assert.True(RunUntil(() => ActiveWave == "Wave_KillAll(Clone)", 10f));
            Engine.Run(2f);
            Assert.Equal("Wave_KillAll(Clone)", ActiveWave);
            Assert.True(Find("TowerSlot0").GetComponent<Button>().interactable);
            enemy.ConsumeHealth(enemy.initialHealth);
            Assert.True(RunUntil(() => ActiveWave == "Wave_Congratulations(Clone)", 2f));
            Assert.False(Find("TowerSlot0").GetComponent<Button>().interactable);
        }

        // A hipster that has taken a table no longer holds the kill-all wave open; the table still costs its star.
        [Fact]
        public void AHipsterAtATableDoesNotHoldTheKillAllWave()
        {
            NewProfile(0, Unlocked);
            Logic.skippingLevelsEnabled = true;
            Logic.LoadLevel(LevelIDs.A02);
            Engine.Run(0.2f);
            Object.Instantiate(Logic.CurrentEnemyDatabase[(int)EnemyTypes.Basic], GameObject.FindWithTag("Table").transform.position, Quaternion.identity);
            Assert.True(RunUntil(() => ActiveWave == "Wave_Congratulations(Clone)", 15f));
            Assert.Equal(2, Logic.starManager.GetNumStars());
        }

        // The progress bar only grows, from 0 at the start to full when the last wave with enemies is beaten, also while
        // a wave's last hipsters are hit after the next wave has come (A09).
        [Fact]
        public void TheProgressBarOnlyGrows()
        {
            Enter(LevelIDs.A09);
            Image bar = Find("ProgressBar").GetComponent<Image>();
            float last = bar.fillAmount;
            bool grewInFirstWave = false;
            Assert.Equal(0f, last);
            Assert.True(RunUntil(() =>
            {
                Assert.True(bar.fillAmount >= last, bar.fillAmount + " after " + last);
                last = bar.fillAmount;
                grewInFirstWave |= ActiveWave == "Wave_1" && last > 0f;
                foreach (EnemyHealth enemy in Object.FindObjectsOfType<EnemyHealth>())
                    enemy.ConsumeHealth(3);
                return ActiveWave == "Wave_TapToContinue(Clone)";
            }, 60f));
            Assert.True(grewInFirstWave); // hits move the bar, not only a new wave
            Assert.Equal(1f, bar.fillAmount, 3);
        }

        // A wave with a column condition ends when its first enemy walks that far, whatever the damage done.
        [Fact]
        public void AWaveEndsWhenItsEnemiesReachItsColumn()
        {
            Enter();
            Wave first = Find("Wave_1").GetComponent<Wave>();
            first.columnCondition = 2;
            Assert.True(RunUntil(() => ActiveWave == "Wave_HipsterInvasion(Clone)", 15f));
            Assert.Equal(0f, first.currentDemage);
            Assert.Empty(Engine.Errors);
        }
    }
}
