/*
 * Adds a second, target-picking gun to the Cleaning Lady tower and gives every enemy prefab an
 * encyclopedia descriptor if its slot lacks one. BuildExtras first runs Sponge on the tower's
 * prefab and its descriptor. It then walks the enemy database and its descriptor database side by
 * side, by the same index. Binoculars fills one level entry's binoculars lists.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The Cleaning Lady's sponge (J16) and the enemies' encyclopedia descriptors with their binocular avatars (J26, J27).
    /// </summary>
    public static partial class Prefabs
    {
        /// <summary>
        /// The tower databases are indexed by the TowerTypes value cast to int. The two enemy
        /// databases are parallel: slot i of enemyDescriptors describes slot i of enemies, so
        /// enemyDescriptors must be at least as long as enemies.
        /// </summary>
        static void BuildExtras(TowerDatabase towers, TowerDatabase descriptors, EnemyDatabase enemies, EnemyDatabase enemyDescriptors)
        {
            Sponge(towers.database.database[(int)TowerTypes.Cleaning_Lady], descriptors.database.database[(int)TowerTypes.Cleaning_Lady]);

            for (int i = 0; i < enemies.database.database.Length; i++)
            {
                GameObject e = enemies.database.database[i];
                // Empty enemy slots are skipped, and so are slots that already have a descriptor.
                // Running this again keeps the existing descriptors and creates none twice.
                if (e == null || enemyDescriptors.database.database[i] != null)
                    continue;
                // Every non-null enemy prefab must carry EnemyStats; otherwise GetComponent
                // returns null and this line throws.
                EnemyTypes type = e.GetComponent<EnemyStats>().type;
                GameObject d = Part("Descriptor_" + e.name, null, typeof(EnemyEncyclopediaDescriptor));
                EnemyEncyclopediaDescriptor ed = d.GetComponent<EnemyEncyclopediaDescriptor>();
                ed.enemyType = type;
                // The avatar names come from the enum value, for example Basic gives
                // "Basic_EncAvatar", while the descriptor's name at the line above comes from the
                // prefab's name.
                ed.enemyAvatar = Part(type + "_EncAvatar", null, typeof(SpriteRenderer));
                ed.binocularAvatar = Part(type + "_BinoAvatar", null, typeof(SpriteRenderer));
                enemyDescriptors.database.database[i] = d;
            }
        }

        /// <summary>The hipsters hiding in the binoculars view: two basic ones and a runner, and two crabs.</summary>
        static void Binoculars(LevelEntry e)
        {
            // This replaces any earlier binoculars list on the entry rather than appending to it.
            e.binocularsTypes = new[]
            {
                new BinocularEntry { enemyType = EnemyTypes.Basic, amount = 2 }, new BinocularEntry { enemyType = EnemyTypes.Runner, amount = 1 }
            };
            e.binocularCrabsAmount = 2;
        }

        /// <summary>The sponge gun "WeaponSponge" beside the regular one: a tap on the lady, then on an enemy (its
        /// EnemyClick, layer 16), throws one aimed sponge ("AttackTwo" in her controllers); the shared cooldown shows on
        /// her slot ("SpongeCooldown").</summary>
        static void Sponge(GameObject tower, GameObject descriptor)
        {
            TowerTile tile = tower.GetComponent<TowerTile>();
            GameObject g = Part("WeaponSponge", tower.transform, typeof(TowerShootSelectableCleaningLady));
            // The gun is parented to the tower, so this offset is relative to the tower's origin.
            g.transform.localPosition = new Vector3(0.3f, 0.1f, 0f);
            TowerShootSelectableCleaningLady s = g.GetComponent<TowerShootSelectableCleaningLady>();
            GameObject sponge = Projectile("Projectile_Sponge_Aimed", 40, 6f);
            sponge.GetComponent<Projectile>().aimAtTarget = true;
            s.projectiles = new[] { sponge };
            s.cooldown = 1f;
            s.shootCount = 1;
            s.targetDetectionMode = TargetDetectionMode.FIXED;
            // The mask has the single bit for EnemyClickLayer set, so only enemy click colliders
            // can be picked as targets.
            s.layerMask = 1 << EnemyClickLayer;
            s.selectableTargetTag = Tags.Enemy;
            s.activateClickListener = true;
            // The tower must have a TowerTile with a WeaponNormal carrying a TowerShoot, or this
            // line throws.
            s.regularGun = tile.WeaponNormal.GetComponent<TowerShoot>();
            s.selectEnemy = Scenes.UIPrefab("SelectEnemy");
            Scenes.Label(s.selectEnemy.transform, "Tap a hipster for the sponge", "SelectEnemyText");

            // Both the tower's first child Animator and the animator on its normal prefab get the
            // new state, so the new attack plays on either model.
            foreach (Animator a in new[] { tower.GetComponentInChildren<Animator>(), tower.GetComponent<TowerSpecialDuration>().normalPrefab.GetComponent<Animator>() })
            {
                // The cast requires both controllers to be AnimController instances; any other
                // controller throws InvalidCastException.
                var c = (AnimController)a.runtimeAnimatorController;
                // The shot event at 0.3 and the end event at 0.55 both fall inside the state's 0.6
                // length, so both fire before the exit-time transition back to Idle.
                c.State("AttackTwo", 0.6f).Event(0.3f, "TowerShoot").Event(0.55f, "AttackLoopEnd");
                c.Transition("AttackTwo", "Idle").ExitTime();
                c.Transition("Idle", "AttackTwo").Trigger("AttackTwo");
            }

            CleaningLadyDescriptor cld = descriptor.GetComponent<CleaningLadyDescriptor>();
            cld.additionalShootCooldown = 6f;
            cld.cooldownPrefab = Scenes.UIPrefab("SpongeCooldown", typeof(Image), typeof(GlobalCooldown));
        }
    }
}
