using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The rest of the player's powers, at their PowerupTypes index: Teleport (PowerupMove: tap a tower, then a free
    /// tile), Trap (a MineProjectile put on a free tile), Treadmill (a RunningTrack on a free tile with its enter, exit
    /// and go-off triggers), Anvil (PowerupAnvilSpawner: an anvil falls ahead of the hipster and stuns it with
    /// PowerupAnvil), Bomb (PowerupPackageSpawner: a package falls on the hipster), AC_Cold and AC_Hot
    /// (PowerupMultiTargetEnemyType: PowerupIce or PowerupHot on every hipster, no target). Teleport and Anvil have
    /// their preview avatars. The levels after A02 give them as prizes in the order of the map (A06 .. A14).
    /// </summary>
    public static partial class Prefabs
    {
        static void BuildPowerKinds(PowerupDatabase powers, PowerupDatabase descriptors, EnemyDatabase enemies)
        {
            // PowerupIce and PowerupHot tint the hipster through its ShaderOverlayAnim.
            foreach (GameObject e in enemies.database.database)
                if (e != null && e.GetComponent<Health>() != null && e.GetComponent<ShaderOverlayAnim>() == null)
                {
                    ShaderOverlayAnim s = e.AddComponent<ShaderOverlayAnim>();
                    s.HitOverlayColor = Color.white;
                    s.HotOverlayColor = Color.red;
                    s.CoolOverlayColor = Color.blue;
                    s.hitDuration = 0.1f;
                }

            GameObject move = Part("Powerup_Teleport", null, typeof(PowerupMove));
            PowerupMove pm = move.GetComponent<PowerupMove>();
            pm.scaleAnimDuration = 0.3f;
            pm.selectTilePrefab = Scenes.UIPrefab("SelectTile");
            Scenes.Label(pm.selectTilePrefab.transform, "Tap a free tile", "SelectTileText");
            pm.onTowerProjectilePrefab = Effect("Teleport_OnTower");
            pm.onTargetProjectilePrefab = Effect("Teleport_Out");
            pm.onDestinationProjectilePrefab = Effect("Teleport_In");
            Power(powers, descriptors, PowerupTypes.Teleport, move, 30, 10f, 1 << TowerClickLayer);
            PowerupTeleportAvatar ta = Part("Teleport_Avatar", null, typeof(SpriteRenderer), typeof(PowerupTeleportAvatar))
                .GetComponent<PowerupTeleportAvatar>();
            ta.teleportEffectPhase1Prefab = pm.onTargetProjectilePrefab;
            ta.teleportEffectPhase2Prefab = pm.onDestinationProjectilePrefab;
            ta.distance = 1f;
            ta.timeBetween = 1f;
            Avatar(PowerupTypes.Teleport, ta.gameObject, descriptors);

            GameObject mine = Part("Mine", null, typeof(MineProjectile), typeof(SpriteRenderer));
            mine.layer = NoRaycastLayer;
            Box<BoxCollider2D>(mine, 0.6f, 0.6f);
            MineProjectile mp = mine.GetComponent<MineProjectile>();
            mp.damage = 40;
            mp.armTime = 1f;
            Power(powers, descriptors, PowerupTypes.Trap, OnTile("Powerup_Trap", mine), 35, 10f, 1 << TileLayer);

            GameObject track = Part("RunningTrack", null, typeof(RunningTrack), typeof(SpriteRenderer));
            track.layer = NoRaycastLayer;
            track.GetComponent<RunningTrack>().duration = 6f;
            Trigger(track, "Enter", typeof(TreadmillEnter), 0f);
            Trigger(track, "Exit", typeof(TreadmillExit), -0.6f);
            Trigger(track, "GoOff", typeof(TreadmillGoOff), 0.6f);
            Power(powers, descriptors, PowerupTypes.Treadmill, OnTile("Powerup_Treadmill", track), 35, 12f, 1 << TileLayer);

            // The anvil flies to the point ahead of the hipster and lands there; PowerupAnvil follows at that hipster.
            GameObject stun = Part("Powerup_Anvil_Stun", null, typeof(PowerupAnvil));
            stun.GetComponent<PowerupAnvil>().duration = 3f;
            GameObject bump = Part("FBX_Bump", null, typeof(SpriteRenderer), typeof(Animator));
            Animated(bump, BumpController());
            stun.GetComponent<PowerupAnvil>().bumpBase = bump;
            GameObject anvil = Falling("Anvil", typeof(Projectile));
            anvil.GetComponent<Projectile>().hitProjectiles = new[] { stun };
            GameObject spawner = Part("Powerup_Anvil", null, typeof(PowerupAnvilSpawner));
            spawner.GetComponent<PowerupAnvilSpawner>().anvilPrefab = anvil;
            Power(powers, descriptors, PowerupTypes.Anvil, spawner, 45, 12f, 1 << EnemyClickLayer);
            AnvilAvatar(descriptors);

            GameObject package = Falling("Package", typeof(Projectile));
            package.GetComponent<Projectile>().targetTag = Tags.Enemy;
            package.GetComponent<Projectile>().damage = 60;
            GameObject bomb = Part("Powerup_Bomb", null, typeof(PowerupPackageSpawner));
            bomb.GetComponent<PowerupPackageSpawner>().packagePrefab = package;
            Power(powers, descriptors, PowerupTypes.Bomb, bomb, 50, 15f, 1 << EnemyClickLayer);

            GameObject ice = Part("Powerup_Ice", null, typeof(PowerupIce));
            ice.GetComponent<PowerupIce>().duration = 5f;
            ice.GetComponent<PowerupIce>().attachPrefab = Effect("Ice_Attach");
            Power(powers, descriptors, PowerupTypes.AC_Cold, AllEnemies("Powerup_AC_Cold", ice, enemies), 60, 20f, 0);
            GameObject hot = Part("Powerup_Hot", null, typeof(PowerupHot));
            PowerupHot ph = hot.GetComponent<PowerupHot>();
            ph.duration = 3f;
            ph.damage = 5;
            ph.damageCooldown = 1f;
            ph.attachPrefab = Effect("Hot_Attach");
            Power(powers, descriptors, PowerupTypes.AC_Hot, AllEnemies("Powerup_AC_Hot", hot, enemies), 60, 20f, 0);
        }

        static GameObject OnTile(string name, GameObject prefab)
        {
            GameObject go = Part(name, null, typeof(PowerupSpawnPrefabOnTile));
            PowerupSpawnPrefabOnTile p = go.GetComponent<PowerupSpawnPrefabOnTile>();
            p.prefab = prefab;
            p.showPrefab = Effect(name + "_Show");
            p.lockTile = true;
            return go;
        }

        static void Trigger(GameObject track, string name, System.Type kind, float x)
        {
            GameObject t = Part(name, track.transform, kind);
            t.layer = NoRaycastLayer;
            t.transform.localPosition = new Vector3(x, 0f, 0f);
            Box<BoxCollider2D>(t, 0.2f, 0.8f);
        }

        /// <summary>A projectile that drops from 5 units above to the point it is aimed at (no hit on the way).</summary>
        static GameObject Falling(string name, System.Type kind)
        {
            GameObject go = Part(name, null, kind, typeof(Rigidbody2D), typeof(SpriteRenderer));
            go.layer = NoRaycastLayer;
            Box<BoxCollider2D>(go, 0.4f, 0.4f);
            Projectile p = (Projectile)go.GetComponent(kind);
            p.initialPositionOffset = new Vector3(0f, 5f, 0f);
            p.movementSpeed = 10f;
            p.aimAtTarget = true;
            p.targetTag = Tags.Finish;
            return go;
        }

        /// <summary>The power on every hipster by its type (PowerupMultiTargetEnemyType), which skips what is tagged Enemy
        /// without EnemyStats: a mime's wall (tagged Enemy so that projectiles stop at it), a thrown tofu.</summary>
        static GameObject AllEnemies(string name, GameObject powerup, EnemyDatabase enemies)
        {
            GameObject go = Part(name, null, typeof(PowerupMultiTargetEnemyType));
            GameObject[] byType = new GameObject[enemies.database.database.Length];
            for (int i = 0; i < byType.Length; i++)
                byType[i] = powerup;
            go.GetComponent<PowerupMultiTargetEnemyType>().powerupPrefabs = new EnemyDatabaseList { database = byType };
            return go;
        }

        static AnimController BumpController()
        {
            var c = new AnimController("Bump");
            c.State("Idle", 1f, loop: true);
            c.State("Bump", 1f, loop: true);
            c.State("BumpEnd", 0.3f).Behaviour<BumpEndBehaviour>();
            c.State("Gone", 1f, loop: true);
            c.Transition("Idle", "Bump").Trigger("BumpStart");
            c.AnyState("BumpEnd").Trigger("BumpStop");
            c.Transition("BumpEnd", "Gone").ExitTime();
            return c;
        }

        /// <summary>The anvil's preview: a hipster (Animator, StateMachine) whom anvils keep falling on; each landing
        /// plays his bump (PowerupAnvilAvatar through a PowerupSpawner).</summary>
        static void AnvilAvatar(PowerupDatabase descriptors)
        {
            GameObject root = Part("Anvil_Avatar", null, typeof(PowerupAnvilSpawnerAvatar));
            GameObject hipster = Part("Hipster", root.transform, typeof(SpriteRenderer), typeof(Animator), typeof(StateMachine), typeof(PowerupSpawner));
            var c = Walker("Anvil_Avatar_Hipster");
            c.State("Bump", 1f, loop: true);
            c.Transition("Walk", "Bump").Trigger("BumpStart");
            c.Transition("Bump", "Walk").Trigger("BumpStop");
            Animated(hipster, c);
            GameObject bumpPreview = Part("Powerup_Anvil_Avatar", null, typeof(PowerupAnvilAvatar));
            bumpPreview.GetComponent<PowerupAnvilAvatar>().duration = 1.5f;
            PowerupSpawner ps = hipster.GetComponent<PowerupSpawner>();
            ps.powerupPrefab = bumpPreview;
            ps.cooldown = 3f;
            PowerupAnvilSpawnerAvatar sa = root.GetComponent<PowerupAnvilSpawnerAvatar>();
            sa.hitPart = hipster.transform;
            GameObject anvil = Falling("Anvil_AvatarDrop", typeof(ProjectileAnvilAvatar));
            sa.anvilPrefab = anvil;
            sa.cooldown = 3f;
            Avatar(PowerupTypes.Anvil, root, descriptors);
        }

        static void Avatar(PowerupTypes type, GameObject avatar, PowerupDatabase descriptors)
        {
            PowerupDescriptor pd = descriptors.database.database[(int)type].GetComponent<PowerupDescriptor>();
            pd.PowerImage = pd.PowerAvatarEnc = avatar;
        }

        /// <summary>The powers the levels after A02 give, in the order of the map: shown as the prize where the level
        /// has none, else unlocked beside it (LevelEntry.rewardTokens).</summary>
        static void PowerKindPrizes(List<LevelEntry> levels)
        {
            var prizes = new Dictionary<LevelIDs, PowerupTypes>
            {
                { LevelIDs.A06, PowerupTypes.Teleport }, { LevelIDs.A07, PowerupTypes.Trap }, { LevelIDs.A08, PowerupTypes.Treadmill },
                { LevelIDs.A09, PowerupTypes.Anvil }, { LevelIDs.A11, PowerupTypes.Bomb }, { LevelIDs.A13, PowerupTypes.AC_Cold },
                { LevelIDs.A14, PowerupTypes.AC_Hot }
            };
            foreach (LevelEntry e in levels)
                if (prizes.TryGetValue(e.levelID, out PowerupTypes type))
                {
                    if (e.prizeTower == null && e.prizeSA == null && e.prizeUpgrade == null && e.prizePower == null)
                        e.prizePower = PowerDescriptors[(int)type];
                    else
                        e.rewardTokens = new List<TokenTypes>(e.rewardTokens) { TokenHandler.GetToken(type) }.ToArray();
                }
        }
    }
}
