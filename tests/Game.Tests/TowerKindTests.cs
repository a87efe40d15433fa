using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The tower kinds with a shooter or special of their own (J15, J21), each hired alone in A02 and placed in
    /// row 0, which no wave walks; Button_SA turns its special on.</summary>
    public class TowerKindTests : LevelPlay
    {
        static GameObject Hire(TowerTypes kind, int col = 1)
        {
            Enter(money: 100, tokens: new[] { "Tower_" + kind, "Tower_" + kind + "_SA", "Upgrade_Coffee_100" });
            Logic.coffeManager.IncreaseCoffee(500);
            return Place(0, 0, col);
        }

        static GameObject Hipster(int row, int col) => Object.Instantiate(Logic.CurrentEnemyDatabase[(int)EnemyTypes.Toughest],
            Tile(row, col).transform.position + new Vector3(0f, 0f, -0.1f), Quaternion.identity);

        static void Special(GameObject tower)
        {
            Do("tap Button_SA");
            Engine.Tap(Child(tower, "TowerClick"));
            Engine.Run(0.2f);
        }

        // With no hipster in his row his special lobs a review at the tile half way to the field's end.
        [Fact]
        public void TheHRManagersSpecialLobsAReviewWithNoTarget()
        {
            Special(Hire(TowerTypes.HR_Manager));
            Assert.True(RunUntil(() => Find("Projectile_Review(Clone)") != null, 3f));
            Assert.Empty(Engine.Errors);
        }

        // His special waits for a tap on a hipster, anywhere, and drops a binder on that one.
        [Fact]
        public void TheHRSeniorsSpecialDropsABinderOnTheTappedHipster()
        {
            GameObject tower = Hire(TowerTypes.HR_Senior);
            GameObject hipster = Hipster(4, 6);
            Special(tower);
            Assert.NotNull(Find("SelectHipster(Clone)"));
            EnemyHealth health = hipster.GetComponent<EnemyHealth>();
            float before = health.health;
            Engine.Tap(Child(hipster, "EnemyClick"));
            Assert.True(RunUntil(() => health.health <= before - 60, 3f));
            Assert.Empty(Engine.Errors);
        }

        // His special's call rings out from him and moves with him.
        [Fact]
        public void TheMobilePRSpecialistsCallMovesWithHim()
        {
            GameObject tower = Hire(TowerTypes.Mobile_PR_Specialist);
            Hipster(0, 6);
            Special(tower);
            Assert.True(RunUntil(() => Find("Projectile_ConferenceCall(Clone)") != null, 3f));
            Assert.Equal(tower.GetComponent<TowerTile>().WeaponSpecial.transform, Find("Projectile_ConferenceCall(Clone)").transform.parent);
        }

        // From the last column his special still throws its cups onto his own tile, ahead of him.
        [Fact]
        public void TheSuperCoffeeExpressThrowsCupsAheadFromTheLastColumn()
        {
            GameObject tower = Hire(TowerTypes.Super_Coffee_Express, 8);
            Special(tower);
            float x = tower.transform.position.x;
            Assert.True(RunUntil(() => Object.FindObjectsOfType<CoffeeExp>().Any(c => c.name == "CoffeeExp_Cup(Clone)" && c.transform.position.x > x + 0.4f), 4f));
            Assert.Empty(Engine.Errors);
        }

        // The cups lying by a Coffee Express go when its special begins.
        [Fact]
        public void TheCoffeeExpressCupsGoWhenItsSpecialBegins()
        {
            GameObject tower = Hire(TowerTypes.Coffee_Express);
            Assert.True(RunUntil(() => Find("CoffeeExp_Cup(Clone)") != null, 8f));
            Special(tower);
            Assert.Null(Find("CoffeeExp_Cup(Clone)"));
        }

        // Each of his throws puffs out by his model (LGSeniorTowerEvents).
        [Fact]
        public void TheLogisticsSeniorsThrowsPuff()
        {
            Hire(TowerTypes.Logistics_Senior);
            Hipster(0, 6);
            Assert.True(RunUntil(() => Find("Shipment_Puff(Clone)") != null, 4f));
            Assert.Empty(Engine.Errors);
        }

        // Her throws take turns between her two attack clips (TowerShootCleaningLady).
        [Fact]
        public void TheCleaningLadyThrowsWithHerTwoAttacksInTurn()
        {
            GameObject lady = Hire(TowerTypes.Cleaning_Lady);
            Hipster(0, 6);
            Animator model = lady.GetComponentInChildren<Animator>();
            Assert.True(RunUntil(() => model.GetCurrentAnimatorStateInfo(0).IsName("AttackTwo"), 8f));
            Assert.True(RunUntil(() => model.GetCurrentAnimatorStateInfo(0).IsName("Attack"), 8f));
            Assert.Empty(Engine.Errors);
        }

        // His special aims at hipsters all over the floor, not only in his row.
        [Fact]
        public void TheCEOsSpecialAimsAcrossTheFloor()
        {
            GameObject tower = Hire(TowerTypes.CEO);
            Hipster(4, 6);
            Special(tower);
            Assert.True(RunUntil(() => Find("Projectile_Buyout(Clone)") != null, 3f));
        }
    }
}
