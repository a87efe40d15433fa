using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The powers past Statue and Heal (J20): each unlocked alone, it takes power slot 0 in A02.</summary>
    public class PowerKindTests : LevelPlay
    {
        static readonly string[] Towers = Unlocked.Take(4).ToArray();

        /// <summary>A02 with the one power unlocked (its slot 0) and 100 $.</summary>
        static void EnterWith(PowerupTypes power)
        {
            Enter(money: 100, tokens: Towers.Append("Powerup_" + power).ToArray());
        }

        /// <summary>A hipster of the kind, put on the field at the given row and column (it walks on from there).</summary>
        static GameObject Hipster(int row, int col, EnemyTypes kind = EnemyTypes.Basic)
        {
            return Object.Instantiate(Logic.CurrentEnemyDatabase[(int)kind], Tile(row, col).transform.position + new Vector3(0f, 0f, -0.1f),
                Quaternion.identity);
        }

        static void Use(GameObject target)
        {
            Do("tap PowerSlot0");
            if (target != null)
                Engine.Tap(target);
            Engine.Run(0.1f);
        }

        // A tap on a taken tile leaves the worker and the money (the power stays ready); a free tile takes it, frees the old.
        [Fact]
        public void TeleportMovesAWorkerOnlyToAFreeTile()
        {
            EnterWith(PowerupTypes.Teleport);
            GameObject worker = Place(1, 2, 1);
            Place(0, 3, 3);
            Use(Child(worker, "TowerClick"));
            Do("tap Tile_3_3");
            Engine.Run(1f);
            Assert.Same(worker, Tile(2, 1).tower);
            Assert.Equal(100, Money);
            Use(Child(worker, "TowerClick"));
            Do("tap Tile_2_4");
            Engine.Run(1f);
            Assert.False(Tile(2, 1).isTaken);
            Assert.Same(worker, Tile(2, 4).tower);
            Assert.Equal(Tile(2, 4).transform.position.x, worker.transform.position.x, 3);
            Assert.Equal(70, Money);
            Assert.Empty(Engine.Errors);
        }

        // After the cold air (no target) a worker still goes onto a tile a hipster walks over (the tile, not the hipster, takes the tap).
        [Fact]
        public void AfterColdAirAWorkerGoesOntoATileUnderAHipster()
        {
            EnterWith(PowerupTypes.AC_Cold);
            GameObject hipster = Hipster(2, 5);
            Use(null);
            Collider2D click = Child(hipster, "EnemyClick").GetComponent<Collider2D>();
            float tile = Tile(2, 4).GetComponent<Collider2D>().bounds.center.x;
            Assert.True(RunUntil(() => Mathf.Abs(click.bounds.center.x - tile) < 0.1f, 5f));
            Assert.NotNull(Place(1, 2, 4));
            Assert.Empty(Engine.Errors);
        }

        // The teleport preview shows its arrival where the avatar lands, on the way out and on the way back.
        [Fact]
        public void TheTeleportAvatarArrivesWhereItLands()
        {
            NewProfile(0, Towers.Concat(new[] { "Powerup_Statue", "Powerup_Heal", "Powerup_Teleport" }).ToArray());
            Logic.LoadLevel(LevelIDs.A02);
            Assert.True(RunUntil(() => Find("Name")?.GetComponent<Text>().text.Length > 0, 6f));
            Do("tap Icon_Teleport");
            float x = Find("Teleport_Avatar(Clone)").transform.position.x;
            Assert.True(RunUntil(() => Arrivals().Length == 2, 6f));
            Assert.Equal(new[] { x, x + 1f }, Arrivals().OrderBy(a => a));
        }

        static float[] Arrivals() =>
            Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name == "Teleport_In(Clone)").Select(r => r.transform.position.x).ToArray();

        // The mine arms, traps the hipster that steps on it (it dies where it stands, no walking off) and frees its tile.
        [Fact]
        public void TrapCatchesAHipsterAndFreesItsTile()
        {
            EnterWith(PowerupTypes.Trap);
            Use(Find("Tile_0_5"));
            Assert.True(Tile(0, 5).isTaken);
            EnemyHealth hipster = Hipster(0, 7).GetComponent<EnemyHealth>();
            Assert.True(RunUntil(() => hipster.health <= 0, 5f));
            Assert.Null(hipster.GetComponent<EnemyMove>());
            Engine.Run(0.1f);
            Assert.False(Tile(0, 5).isTaken);
            Assert.Equal(65, Money);
            Assert.Empty(Engine.Errors);
        }

        // On the treadmill the hipster walks in place until the track's time is up; the track goes and frees its tile.
        [Fact]
        public void TreadmillHoldsAHipsterThenGoes()
        {
            EnterWith(PowerupTypes.Treadmill);
            Use(Find("Tile_0_5"));
            GameObject hipster = Hipster(0, 6);
            MoveModifier move = hipster.GetComponent<EnemyStats>().moveModifier;
            Assert.True(RunUntil(() => move.HasModifier(ModifiedState.Treadmill), 3f));
            float x = hipster.transform.position.x;
            Engine.Run(2f);
            Assert.Equal(x, hipster.transform.position.x);
            Assert.True(Tile(0, 5).isTaken);
            Assert.True(RunUntil(() => !Tile(0, 5).isTaken, 6f));
            Engine.Run(0.5f);
            Assert.True(hipster.transform.position.x < x);
            Assert.Equal(65, Money);
            Assert.Empty(Engine.Errors);
        }

        // The anvil lands on the hipster ahead of it: it stands stunned for the power's time, then walks on.
        [Fact]
        public void AnvilStunsAHipsterForAWhile()
        {
            EnterWith(PowerupTypes.Anvil);
            GameObject hipster = Hipster(0, 7);
            Use(Child(hipster, "EnemyClick"));
            MoveModifier move = hipster.GetComponent<EnemyStats>().moveModifier;
            Assert.True(RunUntil(() => move.HasModifier(ModifiedState.Bump), 2f));
            float x = hipster.transform.position.x;
            Engine.Run(2f);
            Assert.Equal(x, hipster.transform.position.x);
            Assert.True(RunUntil(() => hipster.transform.position.x < x, 2f));
            Assert.Equal(55, Money);
            Assert.Empty(Engine.Errors);
        }

        // An anvil aimed at the tiles, with no tile ahead of a hipster at the house, fails and leaves no anvil behind.
        [Fact]
        public void AnAnvilAimedAtNoTileFailsAndLeavesNothing()
        {
            EnterWith(PowerupTypes.Anvil);
            GameObject hipster = Hipster(0, 0);
            var spawner = Object.Instantiate(Logic.CurrentPowerupDatabase[(int)PowerupTypes.Anvil]).GetComponent<PowerupAnvilSpawner>();
            spawner.hitTile = true;
            Assert.False(spawner.Engage(hipster, hipster.transform.position));
            Engine.Run(0.1f);
            Assert.Null(Find("Anvil(Clone)"));
        }

        // The package drops from above onto the hipster tapped and takes its damage off.
        [Fact]
        public void BombDamagesTheHipsterItFallsOn()
        {
            EnterWith(PowerupTypes.Bomb);
            EnemyHealth hipster = Hipster(0, 7, EnemyTypes.Tough).GetComponent<EnemyHealth>();
            Use(Child(hipster.gameObject, "EnemyClick"));
            Assert.Equal(80, hipster.health);
            Assert.True(RunUntil(() => hipster.health < 80, 2f));
            Assert.Equal(20, hipster.health);
            Assert.Equal(50, Money);
            Assert.Empty(Engine.Errors);
        }

        // No target: a tap on the slot halves every hipster's speed for the power's time.
        [Fact]
        public void ColdAirSlowsEveryHipsterForAWhile()
        {
            EnterWith(PowerupTypes.AC_Cold);
            GameObject[] hipsters = { Hipster(0, 7), Hipster(4, 7) };
            Use(null);
            float[] x = hipsters.Select(h => h.transform.position.x).ToArray();
            Engine.Run(1f);
            Assert.All(hipsters.Select((h, i) => x[i] - h.transform.position.x), d => Assert.Equal(0.25f, d, 2));
            Engine.Run(4.5f);
            x = hipsters.Select(h => h.transform.position.x).ToArray();
            Engine.Run(1f);
            Assert.All(hipsters.Select((h, i) => x[i] - h.transform.position.x), d => Assert.Equal(0.5f, d, 2));
            Assert.Equal(40, Money);
            Assert.Empty(Engine.Errors);
        }

        // No target: every hipster loses health each second while the hot air lasts, then no more.
        [Fact]
        public void HotAirBurnsEveryHipsterForAWhile()
        {
            EnterWith(PowerupTypes.AC_Hot);
            EnemyHealth[] hipsters = { Hipster(0, 7).GetComponent<EnemyHealth>(), Hipster(4, 7).GetComponent<EnemyHealth>() };
            Use(null);
            Engine.Run(1.5f);
            Assert.All(hipsters, h => Assert.Equal(25, h.health));
            Engine.Run(3f);
            float burnt = hipsters[0].health;
            Engine.Run(2f);
            Assert.All(hipsters, h => Assert.Equal(burnt, h.health));
            Assert.True(burnt < 25);
            Assert.Equal(40, Money);
            Assert.Empty(Engine.Errors);
        }
    }
}
