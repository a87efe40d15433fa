using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>What opens over the level: the Cleaning Lady's sponge prompt, the encyclopedia, the binoculars.</summary>
    public class OverlayTests : LevelPlay
    {
        // A02's slot 3 is the Cleaning Lady (50 coffee, all there is at the start).
        static GameObject Lady()
        {
            Enter();
            GameObject lady = Place(3, 2, 3);
            Assert.True(RunUntil(() => Enemies.Length > 0, 8f));
            Do("tap Tower_Cleaning_Lady(Clone)");
            Assert.NotNull(Find("SelectEnemy(Clone)"));
            return lady;
        }

        [Fact]
        public void J16_TheSpongeFliesAtTheTappedEnemyThenCoolsDown()
        {
            Lady();
            Do("tap Enemy_Basic(Clone)");
            Assert.Null(Find("SelectEnemy(Clone)"));
            Assert.True(RunUntil(() => Find("Projectile_Sponge_Aimed(Clone)") != null, 1f));
            Transform sponge = Find("Projectile_Sponge_Aimed(Clone)").transform, enemy = Find("Enemy_Basic(Clone)").transform;
            float gap = Mathf.Abs(sponge.position.y - enemy.position.y);
            Engine.Run(0.3f);
            Assert.True(Mathf.Abs(sponge.position.y - enemy.position.y) < gap - 0.2f);
            Engine.Run(1.5f); // past the sponge gun's own 1 s; the shared 5 s still runs
            Do("tap Tower_Cleaning_Lady(Clone)");
            Assert.Null(Find("SelectEnemy(Clone)"));
            Engine.Run(3.5f);
            Do("tap Tower_Cleaning_Lady(Clone)");
            Assert.NotNull(Find("SelectEnemy(Clone)"));
            Assert.Empty(Engine.Errors);
        }

        // A Lumpex's freeze switches her sponge gun off and on again; after it a tap still offers the sponge.
        [Fact]
        public void AfterALumpexFreezeTheSpongeIsOfferedAgain()
        {
            Enter();
            GameObject lady = Place(3, 2, 3);
            GameObject freeze = Logic.CurrentEnemyDatabase[(int)EnemyTypes.Lumpex].GetComponentInChildren<LumpexShoot>().projectiles[0];
            Object.Instantiate(freeze).GetComponent<LumpexFreeze>().Engage(lady, lady.transform.position);
            Assert.True(RunUntil(() => lady.GetComponentInChildren<LumpexFreeze>() == null && Enemies.Length > 0, 9f));
            Do("tap Tower_Cleaning_Lady(Clone)");
            Assert.NotNull(Find("SelectEnemy(Clone)"));
            Do("tap Enemy_Basic(Clone)");
            Assert.True(RunUntil(() => Find("Projectile_Sponge_Aimed(Clone)") != null, 1f));
        }

        // Picked while her normal attack runs, the aimed sponge still flies, and she shoots on after it.
        [Fact]
        public void TheSpongePickedMidAttackFliesAndSheShootsOn()
        {
            Enter();
            GameObject lady = Place(3, 2, 1);
            TowerShootSelectableCleaningLady sponge = lady.GetComponentInChildren<TowerShootSelectableCleaningLady>();
            Assert.True(RunUntil(() => sponge.regularGun.lockGun, 8f));
            int aimed = 0, shotsAfter = 0;
            sponge.spongeShootEvent += () => aimed++;
            sponge.regularGun.shootEvent += () => shotsAfter += aimed;
            Do("tap Tower_Cleaning_Lady(Clone)");
            Do("tap Enemy_Basic(Clone)");
            Assert.True(RunUntil(() => shotsAfter > 0, 6f));
        }

        // A sponge gun set not to listen to her taps, its pick begun from code, still ignores her taps after the pick.
        [Fact]
        public void ASpongeGunDeafToTapsStaysDeafAfterAPick()
        {
            Enter();
            Logic.CurrentTowerDatabase[(int)TowerTypes.Cleaning_Lady].GetComponentInChildren<TowerShootSelectableCleaningLady>(true).activateClickListener = false;
            GameObject lady = Place(3, 2, 3);
            Assert.True(RunUntil(() => Enemies.Length > 0, 8f));
            lady.GetComponentInChildren<TowerShootSelectableCleaningLady>().OnTowerClicked(null, null);
            Assert.NotNull(Find("SelectEnemy(Clone)"));
            Do("tap Enemy_Basic(Clone)");
            Assert.True(RunUntil(() => Find("Projectile_Sponge_Aimed(Clone)") != null, 1f));
            Engine.Run(6f);
            Do("tap Tower_Cleaning_Lady(Clone)");
            Assert.Null(Find("SelectEnemy(Clone)"));
        }

        // A tap on something not an enemy ends the prompt without a shot: the regular gun is back, the sponge still ready.
        [Fact]
        public void ASpongePromptTappedBesideAnEnemyFiresNothing()
        {
            GameObject lady = Lady();
            Do("tap Tile_4_6");
            Assert.Null(Find("SelectEnemy(Clone)"));
            Engine.Run(1f);
            Assert.Null(Find("Projectile_Sponge_Aimed(Clone)"));
            Assert.True(lady.GetComponentInChildren<TowerShootSelectableCleaningLady>(true).regularGun.enabled);
            Do("tap Tower_Cleaning_Lady(Clone)");
            Assert.NotNull(Find("SelectEnemy(Clone)"));
        }

        static void OpenEncyclopedia()
        {
            Enter(tokens: Unlocked.Append("Upgrade_Encyclopedia").Append("Enemy_Basic").ToArray());
            Do("tap Canvas_Button_Enc");
            Engine.Run(3f);
        }

        [Fact]
        public void J26_TheEncyclopediaPausesOpensATapeAndResumes()
        {
            OpenEncyclopedia();
            Assert.True(Logic.pauseManager.IsPaused);
            Assert.False(EncyclopediaResumeButton.encyclopediaClosed);
            Do("tap Button_Hipsters");
            Engine.Run(2f);
            Assert.NotNull(Find("Paper_Basic(Clone)"));
            Do("tap Button_Resume");
            Engine.Run(2f);
            Assert.Null(Find("Encyclopedia(Clone)"));
            Assert.False(Logic.pauseManager.IsPaused);
            Assert.True(EncyclopediaResumeButton.encyclopediaClosed);
            Assert.Empty(Engine.Errors);
        }

        // An entry opens its paper only when the profile holds its token; a locked one leaves the first (Coffee Express).
        [Theory]
        [InlineData("Entry_Guard", "Paper_Guard(Clone)")]
        [InlineData("Entry_HR_Manager", "Paper_Coffee_Express(Clone)")]
        public void OnlyUnlockedEntriesOpen(string entry, string paper)
        {
            OpenEncyclopedia();
            Do("tap " + entry);
            Engine.Run(2f);
            Assert.NotNull(Find(paper));
        }

        // A tape whose first entry is locked shows nothing new, scrolls again when it comes back, and the encyclopedia
        // still closes.
        [Fact]
        public void ALockedFirstEntryLeavesTheEncyclopediaClosable()
        {
            Enter(tokens: new[] { "Tower_HR_Junior", "Tower_Coffee_Express", "Upgrade_Encyclopedia" });
            Do("tap Canvas_Button_Enc");
            Engine.Run(3f);
            Do("tap Button_Powers");
            Engine.Run(2f);
            Do("tap Button_Workers");
            Engine.Run(2f);
            Do("tap Button_Powers");
            Engine.Run(2f);
            Assert.True(Find("Tape_Powers").GetComponent<UnityEngine.UI.ScrollRect>().enabled);
            Do("tap Button_Resume");
            Engine.Run(2f);
            Assert.Null(Find("Encyclopedia(Clone)"));
            Assert.False(Logic.pauseManager.IsPaused);
        }

        bool started;

        void WithBinoculars()
        {
            NewProfile(0, Unlocked.Append("Upgrade_Binoculars").ToArray());
            Logic.onLevelStartedEvent += () => started = true;
            Logic.LoadLevel(LevelIDs.A02);
            Engine.Run(4f);
        }

        // Each drag pans the view its own way and no further than the pointer went; back at the main camera all rests.
        [Fact]
        public void J27_BinocularsSwitchTheCameraAndBack()
        {
            WithBinoculars();
            Assert.Equal("Main Camera", Camera.main.name);
            Do("tap Button_Binoculars");
            Assert.Equal("BinoCamera", Camera.main.name);
            Assert.True(Logic.profileManager.GetBool("Upgrade_Binoculars_shown"));
            Transform view = Camera.main.transform;
            Vector3 at = view.position;
            Do("drag BinocularsDragArea Look_Right");
            Engine.Run(3f);
            Assert.InRange(Vector3.Dot(view.position - at, view.right), 1f, 5f);
            Do("drag BinocularsDragArea Look_Left");
            Engine.Run(3f);
            Assert.InRange(Vector3.Dot(view.position - at, view.right), -5f, -1f);
            Do("tap Button_Back_Main");
            Assert.Equal("Main Camera", Camera.main.name);
            Engine.Run(3f);
            at = view.position;
            Engine.Run(1f);
            Assert.Equal(at, view.position);
            Assert.Empty(Engine.Errors);
        }

        // The binoculars' AR button destroys itself as it wakes (CheckARSupport), whatever the AR state.
        [Fact]
        public void TheBinocularsOfferNoARView()
        {
            WithBinoculars();
            Assert.Null(Find("Button_AR"));
            Assert.NotNull(Find("Button_Back_Main"));
        }

        // With the binoculars the level waits at the selection screen even when all towers and powers fit; Continue is open.
        [Fact]
        public void BinocularsHoldTheLevelAtTheSelectionScreen()
        {
            WithBinoculars();
            Engine.Run(3f);
            Assert.False(started);
            Assert.Empty(Enemies);
            Assert.True(Find("Button_Continue").GetComponent<UnityEngine.UI.Button>().interactable);
        }
    }
}
