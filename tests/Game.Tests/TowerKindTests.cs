using System;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Every tower kind (J15, J21): hired alone in A02, it shoots; with its Tower_*_SA token, Button_SA turns its
    /// special on and the special gun fires.</summary>
    public class TowerKindTests : LevelPlay
    {
        static GameObject Hipster() => UnityEngine.Object.Instantiate(Logic.CurrentEnemyDatabase[(int)EnemyTypes.Toughest],
            Tile(2, 6).transform.position + new Vector3(0f, 0f, -0.1f), Quaternion.identity);

        [Fact]
        public void EveryKindShootsAndItsSpecialFiresThroughButtonSA()
        {
            NewProfile(100, "Upgrade_Coffee_100");
            bool started = false;
            Logic.onLevelStartedEvent += () => started = true;
            string last = null;
            foreach (TowerTypes kind in Enum.GetValues(typeof(TowerTypes)))
            {
                if (kind == TowerTypes.None)
                    continue;
                if (last != null)
                    Logic.profileManager.SetBool(last, false);
                last = "Tower_" + kind;
                Logic.profileManager.SetBool(last, true);
                Logic.profileManager.SetBool(last + "_SA", true);
                started = false;
                Logic.LoadLevel(LevelIDs.A02);
                Assert.True(RunUntil(() => started, 6f), kind.ToString());

                GameObject tower = Place(0, 2, 1);
                TowerTile tile = tower.GetComponent<TowerTile>();
                int shots = 0, specialShots = 0;
                tile.WeaponNormal.GetComponent<GenericShoot>().shootEvent += () => shots++;
                tile.WeaponSpecial.GetComponent<GenericShoot>().shootEvent += () => specialShots++;
                Hipster();
                Assert.True(RunUntil(() => shots > 0, 8f), kind + " shoots");

                GameObject hipster = Hipster();
                Do("tap Button_SA");
                Engine.Tap(Child(tower, "TowerClick"));
                Engine.Run(0.2f);
                if (tower.GetComponent<TowerSpecialSelectable>() != null)
                    Engine.Tap(Child(hipster, "EnemyClick"));
                Assert.True(RunUntil(() => specialShots > 0, 4f), kind + " special");
                Assert.True(tower.GetComponent<TowerSpecial>().SpecialActivated, kind.ToString());
                Assert.Empty(Engine.Errors);
            }
        }

        // J16: the Cleaning Lady tapped, then a hipster, while her normal attack runs: the aimed sponge flies, then she shoots on.
        [Fact]
        public void TheSpongePickedMidAttackFliesAndSheShootsOn()
        {
            Enter();
            GameObject lady = Place(3, 2, 1), hipster = Hipster();
            TowerShootSelectableCleaningLady sponge = lady.GetComponentInChildren<TowerShootSelectableCleaningLady>();
            Assert.True(RunUntil(() => sponge.regularGun.lockGun, 8f));
            int aimed = 0, shotsAfter = 0;
            sponge.spongeShootEvent += () => aimed++;
            sponge.regularGun.shootEvent += () => shotsAfter += aimed;
            Engine.Tap(Child(lady, "TowerClick"));
            Engine.Tap(Child(hipster, "EnemyClick"));
            Assert.True(RunUntil(() => shotsAfter > 0, 6f));
        }
    }
}
