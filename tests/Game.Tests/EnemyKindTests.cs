using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The enemy kinds past the basic ones (J17): one of a kind put on A02's top row, workers placed there.
    /// A02's slots: 0 Coffee Express (60 health, no gun), 1 HR Junior, 2 Guard.</summary>
    public class EnemyKindTests : LevelPlay
    {
        /// <summary>A02 started, with coffee for the workers.</summary>
        static void EnterA02()
        {
            Enter();
            Logic.coffeManager.IncreaseCoffee(1000);
        }

        /// <summary>One hipster of the kind at the column of the top row (it walks on from there).</summary>
        static GameObject Hipster(EnemyTypes kind, int col)
        {
            return Object.Instantiate(Logic.CurrentEnemyDatabase[(int)kind], Tile(0, col).transform.position + new Vector3(0f, 0f, -0.1f),
                Quaternion.identity);
        }

        static GenericShoot Gun(GameObject tower) => tower.GetComponentsInChildren<GenericShoot>().First(g => g.name == "WeaponNormal");

        [Fact]
        public void BomberBlowsUpTheWorkerItReachesAndItself()
        {
            EnterA02();
            Place(0, 0, 4);
            GameObject bomber = Hipster(EnemyTypes.Bomber, 6);
            Assert.True(RunUntil(() => !Tile(0, 4).isTaken, 5f));
            Assert.Equal("Untagged", bomber.tag);
            Assert.Equal(2, Logic.starManager.GetNumStars());
            Assert.Empty(Engine.Errors);
        }

        // The freeze switches the worker's gun off from afar; it is on again when the freeze is over.
        [Fact]
        public void LumpexFreezesAWorkersGunForAWhile()
        {
            EnterA02();
            GenericShoot gun = Gun(Place(1, 0, 2));
            Hipster(EnemyTypes.Lumpex, 7);
            Assert.True(RunUntil(() => !gun.enabled, 2f));
            Engine.Run(4f);
            Assert.False(gun.enabled);
            Assert.True(RunUntil(() => gun.enabled, 3f));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void KaratekaStopsAndKicksAWorker()
        {
            EnterA02();
            TowerHealth worker = Place(0, 0, 2).GetComponent<TowerHealth>();
            GameObject karateka = Hipster(EnemyTypes.Karateka, 4);
            Assert.True(RunUntil(() => worker.health < 60, 4f));
            Assert.Equal(52, worker.health);
            Assert.False(karateka.GetComponent<EnemyMove>().canMove);
            Assert.True(RunUntil(() => worker.health == 44, 1f));
            Assert.Empty(Engine.Errors);
        }

        // The wall, once up, takes the worker's paper; a hit on the mime drops it and the paper reaches the mime again.
        [Fact]
        public void MimesWallTakesTheShotsUntilTheMimeIsHit()
        {
            EnterA02();
            Place(1, 0, 2);
            GameObject mime = Hipster(EnemyTypes.Mime, 7);
            EnemyHealth health = mime.GetComponent<EnemyHealth>();
            Collider2D wall = Child(mime, "MimeWall").GetComponent<Collider2D>();
            Assert.True(RunUntil(() => wall.enabled, 4f));
            float h = health.health;
            Engine.Run(3.5f);
            Assert.Equal(h, health.health);
            health.OnHit();
            Assert.True(RunUntil(() => !wall.enabled, 1f));
            Assert.True(RunUntil(() => health.health < h, 3f));
            Assert.Empty(Engine.Errors);
        }

        // On its balloon it floats over a worker, out of reach of the gun behind; hit, it lands and is in reach again.
        [Fact]
        public void TrendsetterFloatsOverWorkersUntilHit()
        {
            EnterA02();
            Place(1, 0, 1);
            TowerHealth express = Place(0, 0, 3).GetComponent<TowerHealth>();
            GameObject trend = Hipster(EnemyTypes.Trendsetter, 4);
            EnemyHealth health = trend.GetComponent<EnemyHealth>();
            Assert.True(RunUntil(() => trend.transform.position.x < express.transform.position.x - 0.6f, 5f));
            Assert.Equal(60, express.health);
            Assert.Equal(30, health.health);
            health.OnHit();
            Assert.True(RunUntil(() => health.health < 30, 4f));
            Assert.Empty(Engine.Errors);
        }

        // A tofu tapped in flight is gone before it lands; the next one, untapped, hits the worker.
        [Fact]
        public void ATappedTofuIsDestroyedInFlight()
        {
            EnterA02();
            TowerHealth worker = Place(0, 0, 2).GetComponent<TowerHealth>();
            Hipster(EnemyTypes.Tofu_Any_5, 5);
            Assert.True(RunUntil(() => Find("Projectile_Tofu(Clone)") != null, 4f));
            Engine.Run(0.5f);
            Engine.Tap(Child(Find("Projectile_Tofu(Clone)"), "TofuClick"));
            Engine.Run(2.5f);
            Assert.Equal(60, worker.health);
            Assert.True(RunUntil(() => worker.health == 40, 4f));
            Assert.Empty(Engine.Errors);
        }

        // Out of health the What uncovers: a runner steps out where it stood and the cover is an enemy no more.
        [Fact]
        public void WhatUncoversAndARunnerStepsOut()
        {
            EnterA02();
            Place(2, 0, 2);
            GameObject what = Hipster(EnemyTypes.What, 6);
            Assert.True(RunUntil(() => Find("Enemy_Runner(Clone)") != null, 5f));
            Assert.Equal(what.transform.position.x, Find("Enemy_Runner(Clone)").transform.position.x, 0);
            Assert.Equal("Enemy", Find("Enemy_Runner(Clone)").tag);
            Assert.Null(what.GetComponent<EnemyMove>());
            Assert.Empty(Engine.Errors);
        }

        // A photo freezes the worker, a cloth covers its gun: for a while it does not shoot the hipster, then it does.
        [Theory]
        [InlineData(EnemyTypes.Photographer, "Photo(Clone)")]
        [InlineData(EnemyTypes.Weirdo, "Cloth(Clone)")]
        public void PhotographerAndWeirdoStopAWorkerForAWhile(EnemyTypes kind, string cover)
        {
            EnterA02();
            GameObject worker = Place(1, 0, 2);
            EnemyHealth hipster = Hipster(kind, 7).GetComponent<EnemyHealth>();
            Assert.True(RunUntil(() => worker.transform.Find(cover) != null, 2f));
            Engine.Run(1.5f);
            float h = hipster.health;
            Engine.Run(3f);
            Assert.Equal(h, hipster.health);
            Assert.True(RunUntil(() => worker.transform.Find(cover) == null, 3f));
            Assert.True(RunUntil(() => hipster.health < h, 3f));
            Assert.Empty(Engine.Errors);
        }
    }
}
