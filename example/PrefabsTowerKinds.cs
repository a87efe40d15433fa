/*
 * Builds seven more tower kinds through Tower, each from a normal projectile, a special projectile
 * and the component types passed as named arguments. Several towers are adjusted after Tower
 * returns them: their special gun is reached through TowerTile.WeaponSpecial, or their
 * TowerSpecial models are configured. Some projectile prefabs are shared: one lying parcel is the
 * hit result of every Parcel, and cup, passed in by the caller, is both the coffee tower's normal
 * projectile and what its thrown special leaves behind. Falling and Splash provide the dropped and
 * area projectiles.
 */
using StandIn;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The tower kinds past the first four, each with the shooter, special and projectiles its name fits (HR Manager,
    /// HR Senior, Logistics Junior, Manager and Senior, Mobile PR Specialist, Super Coffee Express, CEO).
    /// </summary>
    public static partial class Prefabs
    {
        /// <summary>The layer PauseObject and PauseObjectRunner look for touchable projectiles on.</summary>
        public const int TouchableLayer = 15;

        /// <summary>
        /// cup must already be built, because it is used as a prefab here and is not created.
        /// </summary>
        static void BuildTowerKinds(TowerDatabase towers, TowerDatabase descriptors, GameObject cup)
        {
            // The review is lobbed on a parabola, and its hit spawns a 25-damage splash.
            GameObject review = Projectile("Projectile_Review", 10, 6f, typeof(ProjectileParabolic));
            review.GetComponent<Projectile>().hitProjectiles = new[] { Splash("Review_Splash", 25, 0.4f) };
            Tower(towers, descriptors, TowerTypes.HR_Manager, 50, 5f, 140, Projectile("Projectile_Folder", 20, 5f), review, 1.5f,
                TargetDetectionMode.ONE_ROW, specialShoot: typeof(TowerShootHRManagerSpecial));

            // Falling sets targetTag to Finish, so it lands at its aim point. Switching it to
            // Enemy lets the binder hit the hipster with 60 damage.
            GameObject binder = Falling("Projectile_Binder", typeof(Projectile));
            binder.GetComponent<Projectile>().targetTag = Tags.Enemy;
            binder.GetComponent<Projectile>().damage = 60;
            GameObject senior = Tower(towers, descriptors, TowerTypes.HR_Senior, 70, 6f, 160, Projectile("Projectile_Policy", 25, 6f), binder,
                1.5f, TargetDetectionMode.ONE_ROW, specialShoot: typeof(TowerShootSpecialSelectableTarget), specialKind: typeof(TowerSpecialSelectable));
            // The component exists because specialKind named TowerSpecialSelectable. Without it,
            // GetComponent returns null and this line throws.
            senior.GetComponent<TowerSpecialSelectable>().selectableTag = Tags.Enemy;
            TowerShootSpecialSelectableTarget drop = senior.GetComponent<TowerTile>().WeaponSpecial.GetComponent<TowerShootSpecialSelectableTarget>();
            drop.selectableTargetTag = Tags.Enemy;
            // Only the enemy click layer can be picked, matching the Enemy tag set on the line
            // above.
            drop.layerMask = 1 << EnemyClickLayer;
            drop.shootCount = 1;
            drop.selectEnemy = Prompt("SelectHipster", "Tap a hipster for the binder");

            // A speed of 0 leaves the parcel where it is spawned. This one prefab is shared by
            // every Parcel built below.
            GameObject lying = Projectile("Parcel_Lying", 15, 0f);
            GameObject touch = Part("Touch", lying.transform, typeof(ProjectileTouchable));
            // The child sits on TouchableLayer, and its z of -0.5 places it in front of the
            // parcel's own sprite.
            touch.layer = TouchableLayer;
            touch.transform.localPosition = new Vector3(0f, 0f, -0.5f);
            Box<BoxCollider2D>(touch, 0.3f, 0.3f);
            // Parcel (15 damage) and crate (25 damage) both leave the same lying parcel.
            GameObject parcel = Parcel("Projectile_Parcel", 15, lying), crate = Parcel("Projectile_Crate", 25, lying);
            Tower(towers, descriptors, TowerTypes.Logistics_Junior, 40, 4f, 100, parcel, Parcel("Projectile_HeavyParcel", 40, lying), 2f,
                TargetDetectionMode.ONE_ROW);
            // The pallet is built the same way as the binder, but does 50 damage.
            GameObject pallet = Falling("Projectile_Pallet", typeof(Projectile));
            pallet.GetComponent<Projectile>().targetTag = Tags.Enemy;
            pallet.GetComponent<Projectile>().damage = 50;
            Tower(towers, descriptors, TowerTypes.Logistics_Manager, 60, 6f, 140, crate, pallet, 2.5f, TargetDetectionMode.THREE_ROWS);

            GameObject logistics = Tower(towers, descriptors, TowerTypes.Logistics_Senior, 80, 7f, 180, Parcel("Projectile_Shipment", 30, lying),
                Projectile("Projectile_Freight", 60, 4f), 2f, TargetDetectionMode.ONE_ROW, events: typeof(LGSeniorTowerEvents));
            // The puff does 0 damage and is aimed at Finish, so it serves only as a visual effect.
            GameObject puff = Splash("Shipment_Puff", 0, 0.3f);
            puff.GetComponent<Projectile>().targetTag = Tags.Finish;
            TowerSpecial ls = logistics.GetComponent<TowerSpecial>();
            // Each of the three models must carry LGSeniorTowerEvents, or the assignment throws.
            // All three get the same puff prefab.
            foreach (GameObject model in new[] { ls.normalObject, ls.normalPrefab, ls.specialPrefab })
                model.GetComponent<LGSeniorTowerEvents>().shootEffectPrefab = puff;

            GameObject ring = Splash("Projectile_ConferenceCall", 20, 1.5f);
            // This overrides the splash's movement speed, so the ring travels outward at 4.
            ring.GetComponent<Projectile>().movementSpeed = 4f;
            Tower(towers, descriptors, TowerTypes.Mobile_PR_Specialist, 60, 6f, 120, Projectile("Projectile_Call", 10, 5f), ring, 1.5f,
                TargetDetectionMode.ONE_ROW, shoot: typeof(TowerShootMobilePR_S), specialShoot: typeof(TowerShootParent));

            // The thrown coffee does no damage itself. Landing at Finish spawns cup, the same
            // prefab the tower fires normally.
            GameObject thrown = Projectile("CoffeeExp_Thrown", 0, 5f, typeof(ProjectileParabolic));
            thrown.GetComponent<Projectile>().targetTag = Tags.Finish;
            thrown.GetComponent<Projectile>().hitProjectiles = new[] { cup };
            // CoffeProjectileHandler is added to the normal gun only, after Tower has built it.
            Tower(towers, descriptors, TowerTypes.Super_Coffee_Express, 40, 8f, 80, cup, thrown, 4f, TargetDetectionMode.FIXED,
                specialShoot: typeof(TowerShootSExpSpec)).GetComponent<TowerTile>().WeaponNormal.AddComponent<CoffeProjectileHandler>();

            GameObject buyout = Projectile("Projectile_Buyout", 60, 8f);
            // The buyout is aimed at its target like the sponge. The contract keeps Projectile's
            // default aim.
            buyout.GetComponent<Projectile>().aimAtTarget = true;
            // Only the special gun's detection is changed to BOARD here. The ONE_ROW argument
            // still applies to whatever Tower set it on.
            Tower(towers, descriptors, TowerTypes.CEO, 150, 15f, 400, Projectile("Projectile_Contract", 40, 6f), buyout, 2f, TargetDetectionMode.ONE_ROW)
                .GetComponent<TowerTile>().WeaponSpecial.GetComponent<TowerShoot>().targetDetectionMode = TargetDetectionMode.BOARD;
        }

        /// <summary>A parcel lobbed onto the hipster aimed at; where it lands on nothing it leaves the lying one.</summary>
        static GameObject Parcel(string name, int damage, GameObject lying)
        {
            // Each parcel is lobbed at speed 6 with its own damage. The lying object is passed in,
            // so all parcels share one prefab.
            GameObject go = Projectile(name, damage, 6f, typeof(ProjectileParabolic));
            go.GetComponent<Projectile>().hitProjectiles = new[] { lying };
            return go;
        }

        /// <summary>The prompt a tower's pick-a-target gun shows under "Canvas".</summary>
        static GameObject Prompt(string name, string text)
        {
            // The prompt's label is named after the prompt, for example "SelectHipster" gets
            // "SelectHipsterText".
            GameObject go = Scenes.UIPrefab(name);
            Scenes.Label(go.transform, text, name + "Text");
            return go;
        }
    }
}
