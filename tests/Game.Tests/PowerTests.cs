/*
 * Each test enters a level with a given amount of money and a given set of unlock tokens, then
 * drives it with taps. It moves time forward with Engine.Run and RunUntil, and checks the money
 * left, the state of the powers or towers, and that Engine.Errors stays empty. Selecting a power
 * and tapping its target are two separate taps, made in that order.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PowerTests : LevelPlay
    {
        // A02's power slots: 0 Statue (40 $), 1 Heal (30 $).
        [Fact]
        public void J20_StatueFreezesAnEnemyForItsPriceOnce()
        {
            Enter(money: 100);
            // Powers here need an enemy to aim at, so the test waits up to 5 s of game time for
            // the first one to walk in.
            Assert.True(RunUntil(() => Enemies.Length > 0, 5f));
            GameObject enemy = Enemies[0];
            // The slot is tapped first and the enemy second; a tap on the enemy alone engages
            // nothing.
            Do("tap PowerSlot0");
            Engine.Tap(Child(enemy, "EnemyClick"));
            Engine.Run(0.5f);
            // The position is sampled half a second after the tap so that the freeze has already
            // taken hold; one more second must then leave x unchanged.
            float x = enemy.transform.position.x;
            Engine.Run(1f);
            Assert.Equal(x, enemy.transform.position.x);
            // 100 $ minus the Statue's 40 $ leaves 60, so the price is taken exactly once.
            Assert.Equal(60, Money);
            // The power is no longer available after one use.
            Assert.False(Find("PowerSlot0").GetComponent<PowerSlot>().powerup.Available);
            Assert.Empty(Engine.Errors);
        }

        // A power selected before the encyclopedia opens is selected again after it closes, and the tap engages it.
        [Fact]
        public void APowerSelectedAgainAfterTheEncyclopediaEngages()
        {
            Enter(money: 100, tokens: Unlocked.Append("Upgrade_Encyclopedia").ToArray());
            Assert.True(RunUntil(() => Enemies.Length > 0, 5f));
            // The slot is selected before the encyclopedia opens, and it is tapped again after
            // Resume before the enemy is tapped.
            Do("tap PowerSlot0");
            Do("tap Canvas_Button_Enc");
            Engine.Run(3f);
            Do("tap Button_Resume");
            Engine.Run(2f);
            Do("tap PowerSlot0");
            Engine.Tap(Child(Enemies[0], "EnemyClick"));
            Engine.Run(0.5f);
            // 100 minus 40 gives 60, which shows that the Statue, and nothing else, was paid for.
            Assert.Equal(60, Money);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void J21_SpecialAbilityTurnsATowerSpecial()
        {
            // The extra token unlocks the special ability, whose button is Button_SA.
            Enter(money: 100, tokens: Unlocked.Append("Tower_HR_Junior_SA").ToArray());
            GameObject tower = Place(1, 2, 1);
            Do("tap Button_SA");
            Engine.Tap(Child(tower, "TowerClick"));
            Engine.Run(0.5f);
            Assert.True(tower.GetComponent<TowerSpecial>().SpecialActivated);
            Assert.True(tower.GetComponent<TowerHealth>().isInvincible);
            // The 20 $ spent covers both the worker placed and the special ability.
            Assert.Equal(80, Money);
            Assert.Empty(Engine.Errors);
        }

        // With both slot upgrades four powers fill PowerSlot0-3 (in the order of their types).
        [Fact]
        public void BothSlotUpgradesGiveAFourthPowerSlot()
        {
            Enter(tokens: Unlocked.Concat(new[] { "Powerup_Teleport", "Powerup_Trap", "Upgrade_Power_Slot_1", "Upgrade_Power_Slot_2" }).ToArray());
            // With Statue, Heal, Teleport and Trap unlocked, Heal is expected in the last slot,
            // PowerSlot3.
            Assert.Equal(PowerupTypes.Heal, Find("PowerSlot3").GetComponent<PowerSlot>().powerup.powerupType);
            Assert.Empty(Engine.Errors);
        }

        // Without the money a power is not selected: a tap on an enemy then does nothing.
        [Theory]
        [InlineData("PowerSlot0", "Not enough money for this power.")]
        [InlineData("Button_SA", "Not enough money for the special ability.")]
        public void APowerThePlayerCannotPayForIsNotSelected(string slot, string help)
        {
            // 10 $ is below the Statue's 40 $, so the tap on the slot must be refused with the
            // help text.
            Enter(money: 10);
            Assert.True(RunUntil(() => Enemies.Length > 0, 5f));
            Do("tap " + slot);
            Assert.Equal(help, Help);
            // Nothing is selected, so the following tap on the enemy has no power to engage.
            Assert.Null(Logic.powerupManager.Selected);
            Engine.Tap(Child(Enemies[0], "EnemyClick"));
            Engine.Run(0.5f);
            // No Powerup object was created and the 10 $ is untouched.
            Assert.Empty(GameObject.FindObjectsOfType<Powerup>());
            Assert.Equal(10, Money);
            // Engaged all the same, it fails and leaves no power behind.
            Assert.False(Find(slot).GetComponent<PowerSlot>().powerup.Engage(Enemies[0]));
            // One short step lets any object made by the failed Engage appear before the count.
            Engine.Run(0.1f);
            Assert.Empty(GameObject.FindObjectsOfType<Powerup>());
        }
    }
}
