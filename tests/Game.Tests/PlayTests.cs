/*
 * Tests play inside a level. Enter starts A02 with the given unlocks, then towers are placed by
 * tap or drag, engine time runs, and the tests check coffee, money, stars, tile occupancy, tower
 * or enemy health, and what the slots allow. Coffee values are traced from A02's 50 starting
 * coffee, or 150 with Upgrade_Coffee_100, minus the slot prices listed below. Some tests call game
 * components directly (TowerButton drag handlers, GenericDeath, BillParentDestroy) to reach cases
 * a typed command cannot.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class PlayTests : LevelPlay
    {
        // A02's slots: 0 Coffee Express (20), 1 HR Junior (30), 2 Guard (70), 3 Cleaning Lady (50).
        [Fact]
        public void J14_PlaceATowerByTapAndByDragForCoffee()
        {
            Enter();
            // HR Junior costs 30, so 50 coffee drops to 20.
            GameObject tower = Place(1, 2, 1);
            Assert.Equal("Tower_HR_Junior(Clone)", tower.name);
            Assert.Equal(20, Coffee);
            // A drag from the slot to the tile is the second way to place; Coffee Express costs
            // 20, leaving 0.
            Do("drag TowerSlot0 Tile_3_1");
            Assert.Equal("Tower_Coffee_Express(Clone)", Tile(3, 1).tower.name);
            Assert.Equal(0, Coffee);
            // With 0 coffee the Cleaning Lady (50) is refused: the tile gets no tower and the
            // coffee stays 0.
            Assert.Null(Place(3, 1, 1));
            Assert.Equal(0, Coffee);
            Assert.Empty(Engine.Errors);
        }

        // A drag begun on a slot short of coffee makes no icon, and coffee coming in mid-drag moves none.
        [Fact]
        public void ADragBegunShortOfCoffeeMovesNoIcon()
        {
            Enter();
            // The Guard costs 70, more than the 50 at the start, so this drag begins short of
            // coffee.
            TowerButton guard = Find("TowerSlot2").GetComponent<TowerButton>();
            var drag = new PointerEventData(EventSystem.current) { position = new Vector2(500f, 500f) };
            guard.OnBeginDrag(drag);
            // Coffee arrives between the begin and the drag, so the slot is affordable for the
            // rest of the drag; still, nothing should end up dragged.
            Logic.coffeManager.IncreaseCoffee(50);
            guard.OnDrag(drag);
            guard.OnEndDrag(drag);
            Assert.Null(Singleton<UIEventManager>.Instance.draggedObject);
        }

        [Fact]
        public void J15_TowersShootEnemiesInTheirRow()
        {
            Enter();
            Place(1, 1, 1);
            Assert.True(RunUntil(() => Enemies.Length > 0, 5f));
            EnemyHealth enemy = Enemies[0].GetComponent<EnemyHealth>();
            // Enemies[0] is taken as the target, so the test needs it to walk the HR Junior's row,
            // first losing health and then reaching 0.
            Assert.True(RunUntil(() => enemy.health < enemy.initialHealth, 10f));
            Assert.True(RunUntil(() => enemy.health <= 0, 10f));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J17_EnemiesWalkAndDestroyATowerWhichCostsAStar()
        {
            Enter();
            // Coffee Express at column 8, the opposite end from the house column that Defend uses.
            GameObject tower = Place(0, 1, 8);
            TowerHealth health = tower.GetComponent<TowerHealth>();
            Assert.True(RunUntil(() => Enemies.Length > 0, 5f));
            Assert.True(RunUntil(() => health.health < health.initialHealth, 15f));
            // A damaged tower that still stands costs no star; only its loss drops the count from
            // 3 to 2.
            Assert.Equal(3, Logic.starManager.GetNumStars());
            Assert.True(RunUntil(() => !Tile(1, 8).isTaken, 15f));
            Assert.Equal(2, Logic.starManager.GetNumStars());
            // A death reported by what is no worker (no TowerStats) raises no worker's death.
            GenericDeath other = new GameObject("Other", typeof(GenericDeath)).GetComponent<GenericDeath>();
            // OnTowerDestroyed is hooked straight to an object without TowerStats, and the star
            // count must stay at 2.
            other.deathEvent += Logic.towerManager.OnTowerDestroyed;
            other.CallDeathEvent();
            Assert.Equal(2, Logic.starManager.GetNumStars());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J19_CollectCoffeeAndCash()
        {
            Enter(tokens: Unlocked.Append("Upgrade_Coffee_100").ToArray());
            Assert.True(RunUntil(() => Find("Coffee(Clone)") != null, 8f));
            Engine.Run(0.5f); // it falls into view
            Do("tap Coffee(Clone)");
            // With Upgrade_Coffee_100 the start is 150 coffee, so one collected coffee worth 25
            // gives 175; Defend then spends 150 of it.
            Assert.True(RunUntil(() => Coffee == 175, 3f));
            Defend();
            Assert.True(RunUntil(() => GameObject.FindObjectsOfType<Bill>().Any(), 30f));
            Bill bill = GameObject.FindObjectsOfType<Bill>().First();
            // Sums the worth of every bill whose collider lies under the tapped bill's center,
            // since one tap collects all bills stacked there.
            int worth = Physics2D.RaycastAll(bill.GetComponent<Collider2D>().bounds.center, Vector2.zero, 0f, ~0)
                .Select(hit => hit.collider.GetComponent<Bill>()).Where(b => b != null).Sum(b => b.worth);
            Do("tap " + bill.name);
            Assert.True(RunUntil(() => Money >= worth, 3f));
            Engine.Run(1f);
            // Equality after an extra second shows that no bill was counted twice.
            Assert.Equal(worth, Money); // each bill under the pointer once
            Assert.Empty(Engine.Errors);
        }

        // Bills in a container inside another: when the last bill goes, its container goes, and then the outer one.
        [Fact]
        public void EmptiedBillContainersGoUpTheNesting()
        {
            Enter();
            GameObject outer = new GameObject("Bills", typeof(BillParentDestroy));
            GameObject inner = new GameObject("Bills_Row", typeof(BillParentDestroy));
            inner.transform.SetParent(outer.transform);
            GameObject bill = Object.Instantiate(Logic.GlobalDescriptor.cashPrefabs[0]);
            bill.transform.SetParent(inner.transform);
            bill.AddComponent<BillParentDestroy>();
            Engine.Run(0.1f);
            // After one frame the inner container, now empty, should go, and then the outer one;
            // == null holds for destroyed Unity objects.
            Object.Destroy(bill);
            Engine.Run(0.1f);
            Assert.True(inner == null);
            Assert.True(outer == null);
        }

        // A press collects the pickups under it, one lying over a tower too, and each counts once.
        [Fact]
        public void APressCollectsAPickupOverATowerOnce()
        {
            Enter();
            GameObject tower = Place(1, 2, 2);
            foreach (Vector3 at in new[] { tower.transform.position, Tile(2, 5).transform.position })
            {
                GameObject coffee = Object.Instantiate(Logic.CurrentLevelDescriptor.coffePrefab, new Vector3(at.x, at.y, -1f), Quaternion.identity);
                // The destination is set to the spawn point, so the pickup rests where it was
                // made.
                coffee.GetComponent<Collectable>().Destination = coffee.transform.position;
                Engine.Run(0.1f);
                Do("tap Coffee(Clone)");
                Engine.Run(1f);
                Assert.Null(Find("Coffee(Clone)"));
            }
            // 50 − 30 for the HR Junior = 20, and two pickups of 25 give 70, so each pickup
            // counted once, the one over the tower too.
            Assert.Equal(70, Coffee);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J22_DeleteATowerFreesItsTile()
        {
            Enter();
            GameObject tower = Place(1, 2, 1);
            Do("tap Button_Delete");
            // The delete tap is aimed at the tower's TowerClick child.
            Engine.Tap(Child(tower, "TowerClick"));
            Engine.Run(0.2f);
            Assert.True(tower == null);
            Assert.False(Tile(2, 1).isTaken);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ATapOnATakenTilePlacesNothingAndDropsTheSelection()
        {
            Enter();
            Place(1, 2, 1);
            // Coffee Express is selected and then the tile the HR Junior holds is tapped: nothing
            // is placed, the coffee stays 20 and the selection is cleared.
            Do("tap TowerSlot0");
            Do("tap Tile_2_1");
            Assert.Equal("Tower_HR_Junior(Clone)", Tile(2, 1).tower.name);
            Assert.Equal(20, Coffee);
            Assert.Null(Logic.towerManager.SelectedDescriptor);
            Assert.Single(GameObject.FindGameObjectsWithTag("Tower"));
        }

        [Fact]
        public void ASlotCoolingDownPlacesNothingUntilItIsReady()
        {
            Enter(tokens: Unlocked.Append("Upgrade_Coffee_100").ToArray());
            Place(1, 1, 1);
            // 150 − 30 leaves 120, enough for a second HR Junior, so the refusal comes from the
            // slot's cooldown, not from its cost.
            Assert.Null(Place(1, 2, 1));
            Assert.Equal("This worker is not ready yet.", Help);
            Assert.Equal(120, Coffee);
            // After 3 s the slot is ready and the same placement succeeds.
            Engine.Run(3f);
            Assert.NotNull(Place(1, 2, 1));
        }
    }
}
