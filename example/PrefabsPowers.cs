/*
 * Allocates the power database and its descriptor database and fills four powers through Power,
 * which stores each power and a generated descriptor at the index of its PowerupTypes value. It
 * also builds the coffee and cash pickups. BuildPowers must run before any other builder that
 * calls Power, because it replaces both arrays and would drop entries written earlier.
 */
using System;
using StandIn;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Powers (a descriptor for the slot, the Powerup it engages) and the coffee and cash pickups.
    /// </summary>
    public static partial class Prefabs
    {
        /// <summary>
        /// Holds the six bill prefabs, Bill_5 to Bill_30. The same array object is handed to
        /// GlobalDescriptor.cashPrefabs.
        /// </summary>
        static GameObject[] cash;
        static GlobalDescriptor.CommonWaves commonWaves;
        /// <summary>The falling coffee of the levels (LevelEntry.coffePrefab).</summary>
        public static GameObject CoffeeDrop;

        static void BuildPowers(PowerupDatabase powers, PowerupDatabase descriptors)
        {
            // n is the number of PowerupTypes members. Each array is indexed by (int)type, so the
            // enum values must run from 0 to n - 1.
            int n = Enum.GetValues(typeof(PowerupTypes)).Length;
            powers.database = new PowerupDatabaseList { database = new GameObject[n] };
            descriptors.database = new PowerupDatabaseList { database = new GameObject[n] };

            GameObject statue = Part("Powerup_Statue", null, typeof(PowerupStatue));
            PowerupStatue ps = statue.GetComponent<PowerupStatue>();
            ps.duration = 5f;
            ps.prefabDice = Effect("Statue_Dice");
            ps.prefabDebris = Effect("Statue_Debris");
            ps.prefabEnd = Effect("Statue_End");
            ps.shader = Shader.Find("Statue");
            // The last argument is a layer bit mask, here only the enemy click layer. Heal, Delete
            // and Special instead target the tower click layer.
            Power(powers, descriptors, PowerupTypes.Statue, statue, 40, 10f, 1 << EnemyClickLayer);

            GameObject heal = Part("Powerup_Heal", null, typeof(PowerupHeal));
            heal.GetComponent<PowerupHeal>().healPrefab = Effect("Heal_Effect");
            Power(powers, descriptors, PowerupTypes.Heal, heal, 30, 8f, 1 << TowerClickLayer);

            GameObject delete = Part("Powerup_Delete", null, typeof(PowerupDelete));
            delete.GetComponent<PowerupDelete>().s = Scenes.SoundPrefab("DeleteSound");
            // Delete costs nothing and has a 1-second cooldown, unlike the other three powers.
            Power(powers, descriptors, PowerupTypes.Delete, delete, 0, 1f, 1 << TowerClickLayer);

            GameObject special = Part("Powerup_Special", null, typeof(PowerupSpecial));
            Power(powers, descriptors, PowerupTypes.Special, special, 20, 10f, 1 << TowerClickLayer);
        }

        /// <summary>
        /// A bare sprite object, used both for effects and as a placeholder image.
        /// </summary>
        static GameObject Effect(string name)
        {
            return Part(name, null, typeof(SpriteRenderer));
        }

        /// <summary>
        /// Writes the power and its descriptor to the same index in the two databases. A later call
        /// with the same type overwrites both entries.
        /// </summary>
        static void Power(PowerupDatabase powers, PowerupDatabase descriptors, PowerupTypes type, GameObject power, int price,
            float cooldown, int targetLayer)
        {
            powers.database.database[(int)type] = power;
            GameObject d = Part("Descriptor_" + type, null, typeof(PowerupDescriptor));
            PowerupDescriptor pd = d.GetComponent<PowerupDescriptor>();
            pd.powerupType = type;
            pd.availableOnStart = true;
            pd.price = price;
            pd.cooldown = cooldown;
            pd.targetLayer = targetLayer;
            // Names and keys are built from the enum value's name, for example Heal gives
            // "Heal_icon", "power_Heal_name" and "power_Heal_desc".
            pd.UIImage = Blank.Sprite(type + "_icon");
            pd.PowerName = "power_" + type + "_name";
            pd.PowerDescription = "power_" + type + "_desc";
            // Both encyclopedia texts reuse the description key rather than having keys of their
            // own.
            pd.encDescShort = pd.encDescLong = pd.PowerDescription;
            pd.photo1 = pd.photo2 = pd.photo3 = pd.encPhoto = Blank.Sprite(type + "_photo");
            GameObject select = Scenes.UIPrefab("Select_" + type);
            Scenes.Label(select.transform, "Tap a target", "SelectText");
            pd.selectPrefab = select;
            pd.PowerupDragIcon = Effect(type + "_DragIcon");
            // Avatar, in the power-kinds builder, later replaces this placeholder for Teleport and
            // Anvil.
            pd.PowerImage = pd.PowerAvatarEnc = Effect(type + "_Avatar");
            descriptors.database.database[(int)type] = d;
        }

        /// <summary>A pickup (Coffee, CoffeeExp or Bill) that moves to its Destination at speed; a tap sends a flying copy
        /// to its counter, which adds the worth when it gets there.</summary>
        static GameObject CoffeePickup(string name, Type kind, int worth, float speed)
        {
            // The flying copy gets only the worth. Its speed stays at the component's default.
            GameObject flying = Part(name + "_Flying", null, kind);
            Collectable f = flying.GetComponent<Collectable>();
            f.worth = worth;
            GameObject go = Part(name, null, kind, typeof(SpriteRenderer), typeof(Flashing));
            // The pickup sits on CoffeeLayer and has a 0.3 by 0.3 box, so taps on that layer can
            // reach it.
            go.layer = CoffeeLayer;
            go.GetComponent<Flashing>().enabled = false;
            Box<BoxCollider2D>(go, 0.3f, 0.3f);
            Collectable c = go.GetComponent<Collectable>();
            c.worth = worth;
            c.speed = speed;
            c.speedFly = 4000f;
            c.flyingCollectablePrefab = flying;
            return go;
        }

        static void BuildPickups(GlobalDescriptor d)
        {
            // Coffee is worth 25 and moves at speed 3.
            CoffeeDrop = CoffeePickup("Coffee", typeof(Coffee), 25, 3f);
            cash = new GameObject[6];
            for (int i = 0; i < cash.Length; i++)
                cash[i] = CoffeePickup("Bill_" + (i + 1) * 5, typeof(Bill), (i + 1) * 5, 0f);
            d.cashPrefabs = cash;
        }
    }
}
