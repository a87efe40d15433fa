using System;
using StandIn;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Tower prefabs (one per TowerTypes), their descriptors for the slots and their projectiles: the first four here,
    /// the other kinds in PrefabsTowerKinds.cs.
    /// </summary>
    public static partial class Prefabs
    {
        static void BuildTowers(TowerDatabase towers, TowerDatabase descriptors)
        {
            int n = Enum.GetValues(typeof(TowerTypes)).Length;
            towers.database = new TowerDatabaseList { database = new GameObject[n] };
            descriptors.database = new TowerDatabaseList { database = new GameObject[n] };

            GameObject paper = Projectile("Projectile_Paper", 10, 5f);
            GameObject stapler = Projectile("Projectile_Stapler", 25, 7f);
            GameObject sponge = Projectile("Projectile_Sponge", 15, 4f);
            GameObject cup = CoffeePickup("CoffeeExp_Cup", typeof(CoffeeExp), 25, 0f);

            // She picks targets in three rows: her sponge flies at the one she picked. Her special throws a mop that
            // splashes the hipster it hits.
            sponge.GetComponent<Projectile>().aimAtTarget = true;
            GameObject mop = Projectile("Projectile_Mop", 30, 6f, typeof(CleaningLadyPushProjectile));
            mop.GetComponent<Projectile>().aimAtTarget = true;
            mop.GetComponent<Projectile>().hitProjectiles = new[] { Splash("Mop_Splash", 10, 0.4f) };

            Tower(towers, descriptors, TowerTypes.HR_Junior, 30, 3f, 100, paper, stapler, 1.5f, TargetDetectionMode.ONE_ROW);
            Tower(towers, descriptors, TowerTypes.Coffee_Express, 20, 5f, 60, cup, cup, 6f, TargetDetectionMode.FIXED)
                .GetComponent<TowerTile>().WeaponNormal.AddComponent<CoffeProjectileHandler>();
            // Her cycle holds two sponges, so her throws take turns between her two attack clips.
            Tower(towers, descriptors, TowerTypes.Cleaning_Lady, 50, 6f, 160, sponge, mop, 2f, TargetDetectionMode.THREE_ROWS,
                shoot: typeof(TowerShootCleaningLady), specialKind: typeof(TowerSpecialCleaningLady))
                .GetComponent<TowerTile>().WeaponNormal.GetComponent<TowerShoot>().projectiles = new[] { sponge, sponge };
            Tower(towers, descriptors, TowerTypes.Guard, 70, 8f, 300, stapler, stapler, 2.5f, TargetDetectionMode.ONE_ROW);
            BuildTowerKinds(towers, descriptors, cup);
        }

        /// <summary>A straight-flying projectile (of the Projectile kind given) that hurts the first Enemy-tagged collider
        /// it touches.</summary>
        static GameObject Projectile(string name, int damage, float speed, Type kind = null)
        {
            GameObject go = Part(name, null, kind ?? typeof(Projectile), typeof(Rigidbody2D), typeof(SpriteRenderer));
            go.layer = NoRaycastLayer;
            go.tag = Tags.Projectile.ToString(); // a mime's wall knows it by the tag
            Box<BoxCollider2D>(go, 0.2f, 0.2f);
            Projectile p = go.GetComponent<Projectile>();
            p.damage = damage;
            p.movementSpeed = speed;
            p.initialDirection = Vector3.right;
            p.targetTag = Tags.Enemy;
            return go;
        }

        /// <summary>A standing projectile (a splash, a puff) that hurts a hipster it covers and ends with its clip.</summary>
        static GameObject Splash(string name, int damage, float seconds) => EndsWithClip(Projectile(name, damage, 0f), seconds);

        /// <summary>A projectile whose one clip destroys it at its end.</summary>
        static GameObject EndsWithClip(GameObject go, float seconds)
        {
            var c = new AnimController(go.name);
            c.State("Play", seconds).Event(seconds, "DestroyProjectile");
            Animated(go, c);
            return go;
        }

        /// <summary>Idle and Attack (TowerShoot and AttackLoopEnd events), Death, Win (passed on by TowerWin_state) and
        /// the Idle trigger sent after a special; with shootEffect the attack also calls ShootEffect (LGSeniorTowerEvents).</summary>
        static AnimController TowerController(string name, bool shootEffect = false)
        {
            var c = new AnimController(name);
            c.State("Idle", 1f, loop: true);
            AnimState attack = c.State("Attack", 0.6f).Event(0.3f, "TowerShoot").Event(0.55f, "AttackLoopEnd");
            if (shootEffect)
                attack.Event(0.3f, "ShootEffect");
            c.State("Death", 1f);
            c.State("Win", 1.5f).Behaviour<TowerWin_state>();
            c.Transition("Idle", "Attack").Trigger("Attack");
            c.Transition("Attack", "Idle").ExitTime();
            c.Transition("Win", "Idle").ExitTime();
            c.AnyState("Death").Trigger("Death");
            c.AnyState("Win").Trigger("Win");
            c.AnyState("Idle").Trigger("Idle");
            return c;
        }

        /// <summary>The special model: the special weapon comes on at its start and the normal one at its end.</summary>
        static AnimController SpecialController(string name)
        {
            var c = new AnimController(name);
            c.State("SpecialStart", 0.4f).Event(0.1f, "WeaponSpecialOn");
            c.State("SpecialIdle", 1f, loop: true);
            c.State("SpecialAttack", 0.4f).Event(0.2f, "TowerShoot").Event(0.35f, "AttackLoopEnd");
            c.State("SpecialEnd", 0.4f).Event(0.3f, "WeaponNormalOn");
            c.State("Death", 1f);
            c.Transition("SpecialStart", "SpecialIdle").ExitTime();
            c.Transition("SpecialIdle", "SpecialAttack").Trigger("Attack");
            c.Transition("SpecialAttack", "SpecialIdle").ExitTime();
            c.AnyState("SpecialEnd").Trigger("SpecialEnd");
            c.AnyState("Death").Trigger("Death");
            return c;
        }

        static GameObject Model(string name, Transform parent, AnimController controller, Type events)
        {
            GameObject m = Part(name, parent, typeof(SpriteRenderer), typeof(Animator), events, typeof(TowerWounds), typeof(AudioSource));
            Animated(m, controller);
            m.GetComponent<TowerWounds>().Wounds = new Wound[0];
            return m;
        }

        static TowerShoot Gun(string name, Transform parent, GameObject projectile, float cooldown, TargetDetectionMode mode, Type kind)
        {
            GameObject g = Part(name, parent, kind);
            TowerShoot s = g.GetComponent<TowerShoot>();
            s.projectiles = new[] { projectile };
            s.cooldown = cooldown;
            s.targetDetectionMode = mode;
            s.detectionDir = Vector2.right;
            s.layerMask = 1 << EnemyLayer;
            if (mode == TargetDetectionMode.FIXED)
            {
                // The Coffee Express always "has a target": it drops a cup above itself every cooldown.
                g.transform.localPosition = new Vector3(0f, 0.75f, 0f);
                s.fixedTarget = g.transform;
            }
            else
                g.transform.localPosition = new Vector3(0.3f, 0.1f, 0f);
            return s;
        }

        /// <summary>A tower and its descriptor. shoot and specialShoot are the TowerShoot kinds of WeaponNormal and
        /// WeaponSpecial, specialKind the TowerSpecialDuration kind, events the models' TowerEvents kind (plain ones when not
        /// given). Returns the tower prefab.</summary>
        static GameObject Tower(TowerDatabase towers, TowerDatabase descriptors, TowerTypes type, int price, float cooldown, int health,
            GameObject projectile, GameObject specialProjectile, float fireCooldown, TargetDetectionMode mode,
            Type shoot = null, Type specialShoot = null, Type specialKind = null, Type events = null)
        {
            string name = "Tower_" + type;
            bool cleaning = type == TowerTypes.Cleaning_Lady, effect = events == typeof(LGSeniorTowerEvents);
            events = events ?? typeof(TowerEvents);
            GameObject t = Part(name, null, typeof(TowerStats), typeof(TowerTile), typeof(TowerHealth), typeof(StateMachine),
                typeof(Rigidbody2D), specialKind ?? typeof(TowerSpecialDuration), typeof(AudioSource));
            t.tag = Tags.Tower.ToString();
            t.layer = TowerLayer;
            Box<BoxCollider2D>(t, 0.8f, 0.8f);
            GameObject model = Model("Model", t.transform, TowerController(name, effect), events);
            TowerShoot gun = Gun("WeaponNormal", t.transform, projectile, fireCooldown, mode, shoot ?? typeof(TowerShoot));
            TowerShoot special = Gun("WeaponSpecial", t.transform, specialProjectile, fireCooldown / 2f, mode, specialShoot ?? typeof(TowerShoot));
            special.gameObject.SetActive(false);
            GameObject click = Part("TowerClick", t.transform, cleaning ? typeof(CleaningLadyClick) : typeof(TowerClick));
            click.layer = TowerClickLayer;
            click.transform.localPosition = new Vector3(0f, 0f, -0.5f);
            Box<BoxCollider2D>(click, 0.5f, 0.5f);
            if (cleaning)
            {
                CleaningLadyClick cl = click.GetComponent<CleaningLadyClick>();
                cl.cooldown = 10f;
                cl.progressBar = Part("ProgressBar", click.transform, typeof(SpriteRenderer)).transform;
            }

            t.GetComponent<TowerStats>().towerType = type;
            t.GetComponent<TowerStats>().clickCollider = click;
            t.GetComponent<TowerTile>().WeaponNormal = gun.gameObject;
            t.GetComponent<TowerTile>().WeaponSpecial = special.gameObject;
            TowerHealth th = t.GetComponent<TowerHealth>();
            th.initialHealth = th.health = health;
            TowerSpecialDuration sd = t.GetComponent<TowerSpecialDuration>();
            sd.duration = 5f;
            sd.normalObject = model;
            sd.normalPrefab = Model(name + "_Model", null, TowerController(name, effect), events);
            sd.specialPrefab = Model(name + "_Special", null, SpecialController(name + "_Special"), events);
            towers.database.database[(int)type] = t;

            GameObject d = Part("Descriptor_" + type, null, cleaning ? typeof(CleaningLadyDescriptor) : typeof(TowerDescriptor));
            TowerDescriptor td = d.GetComponent<TowerDescriptor>();
            td.towerPrefab = t;
            td.towerType = type;
            td.availableOnStart = true;
            td.price = price;
            td.cooldown = td.originalCooldown = cooldown;
            td.TowerName = "tower_" + type + "_name";
            td.TowerNameLower = "tower_" + type + "_name_lower";
            td.TowerDescription = "tower_" + type + "_desc";
            td.SpecialName = "tower_" + type + "_sa_name";
            td.SpecialDescription = "tower_" + type + "_sa_desc";
            td.encDescShort = td.encDescLong = td.TowerDescription;
            td.encSADescShort = td.encSADescLong = td.SpecialDescription;
            td.UIImage = Blank.Sprite(type + "_icon");
            td.UIImageSA = Blank.Sprite(type + "_icon_sa");
            td.photo1 = td.photo2 = td.photo3 = Blank.Sprite(type + "_photo");
            td.photoSpecial1 = td.photoSpecial2 = td.photoSpecial3 = Blank.Sprite(type + "_photo_sa");
            td.encPhoto = td.photo1;
            td.TowerDragIcon = Part(type + "_DragIcon", null, typeof(SpriteRenderer));
            td.TowerAvatar = td.TowerAvatarEnc = Part(type + "_Avatar", null, typeof(SpriteRenderer));
            descriptors.database.database[(int)type] = d;
            return t;
        }
    }
}
