using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The enemy kinds past the basic ones (J17), each at its EnemyTypes index: Skater (rides its board over towers
    /// until hit), Bomber (blows up the tower it reaches and itself), Lumpex (freezes a tower's guns from afar),
    /// Karateka (bicycle kicks), Mime (a wall that stops projectiles until the mime is hit), Trendsetter (floats over
    /// the towers on a balloon), What (uncovers into another hipster), Tofu_Any_5 (throws tofu that a tap destroys),
    /// Photographer (a photo freezes a tower), Weirdo (covers a tower with a cloth), Writer (typewriter sound on
    /// hits), Poet; and "Enemy_Bomberman" (throws its one bomb), spawned by prefab as a Bomber. Every root has
    /// ShaderOverlayAnim (hit flash). LevelKinds puts them into the waves of A03..A14 and B01..B14.
    /// </summary>
    public static partial class Prefabs
    {
        public static GameObject Bomberman;
        static Material hipsterMaterial;

        static void BuildEnemyKinds(EnemyDatabase enemies)
        {
            GameObject[] db = enemies.database.database;
            hipsterMaterial = Blank.Material("Hipster");
            hipsterMaterial.SetColor("_OverlayColor1", Color.clear);
            hipsterMaterial.SetColor("_OverlayColor2", Color.clear);

            // Skater: rides (double speed), a trick over each tower, falls off its board when hit, then walks.
            var c = Walker("Enemy_Skater", "Ride");
            c.State("Ride", 1f, loop: true);
            c.State("RideTrick", 0.8f).Event(0f, "TrickStart").Event(0.7f, "TrickEnd");
            c.State("Fall", 1f).Event(0f, "FallStart").Event(0.9f, "FallEnd");
            c.Transition("Ride", "RideTrick").Trigger("RideTrick");
            c.Transition("RideTrick", "Ride").ExitTime();
            c.Transition("Ride", "Fall").Trigger("Hit");
            c.Transition("RideTrick", "Fall").Trigger("Hit");
            c.Transition("Fall", "Walk").ExitTime();
            db[(int)EnemyTypes.Skater] = Kind(EnemyTypes.Skater, 30, 0.5f, 10, typeof(EnemyDamage), c, false, typeof(HipsterSkateEvents));

            // Bomber: touching a tower kills it; its death clip splashes and sets off the kill bomb on the tile below.
            c = Walker("Enemy_Bomber", death: false);
            c.State("Death", 1f).Event(0.1f, "CreateBombSplash").Event(0.2f, "EngageKillBomb");
            GameObject bomber = Kind(EnemyTypes.Bomber, 25, 0.6f, 0, typeof(BomberDamage), c, false, typeof(BomberEvents));
            bomber.GetComponent<EnemyDamage>().attackRange = 0.3f;
            GameObject model = bomber.transform.Find("Model").gameObject;
            // The bomb is carried in front, so when the bomber touches a tower it sits over that tower's tile.
            model.transform.localPosition = new Vector3(-0.5f, 0f, 0f);
            BomberEvents be = model.GetComponent<BomberEvents>();
            be.bombSplashProjectile = Effect("Projectile_BombSplash", 0.5f);
            GameObject kill = Effect("Projectile_KillBomb", 0.3f);
            kill.GetComponent<Projectile>().damage = 1000;
            Box<BoxCollider2D>(kill, 0.9f, 0.9f);
            be.killProjectiles = new[] { kill };
            db[(int)EnemyTypes.Bomber] = bomber;

            // Bomberman: a walker whose gun throws its one bomb at the first tower in its row; the bomb it carries goes.
            c = Walker("Enemy_Bomberman");
            Shooter(c);
            Bomberman = Kind(EnemyTypes.Bomber, 30, 0.5f, 10, typeof(EnemyDamage), c, false, typeof(EnemyShoot), typeof(Bomberman));
            Bomberman.name = "Enemy_Bomberman";
            model = Bomberman.transform.Find("Model").gameObject;
            EnemyShoot bs = EnemyGun(model, EnemyProjectile("Projectile_Bomb", 40, 3f), 1f, 1);
            model.GetComponent<Bomberman>().enemyShoot = bs;
            model.GetComponent<Bomberman>().objectToDestroy = Part("Bomb", model.transform, typeof(SpriteRenderer));

            // Lumpex: its animator sits on the root beside LumpexShoot, which stops it to shoot a freeze at a tower.
            c = Walker("Enemy_Lumpex");
            Shooter(c);
            GameObject lumpex = Kind(EnemyTypes.Lumpex, 40, 0.4f, 10, typeof(EnemyDamage), c, true, typeof(LumpexShoot));
            GameObject freeze = Part("LumpexFreeze", null, typeof(LumpexFreeze), typeof(SpriteRenderer));
            freeze.GetComponent<LumpexFreeze>().duration = 6f;
            // Longer than the freeze: the next shot finds the tower free again.
            EnemyGun(lumpex, freeze, 7f, -1);
            db[(int)EnemyTypes.Lumpex] = lumpex;

            // Karateka: a bicycle kick (sub-state machine "Bicycle" with BicycleState) that kicks every loop.
            c = Walker("Enemy_Karateka");
            c.State("Bicycle.Start", 0.3f).Event(0f, "BicycleStarted");
            c.State("Bicycle.Loop", 0.5f, loop: true).Event(0.2f, "Kick").Event(0.45f, "CheckTowerOrTime");
            c.State("Bicycle.End", 0.3f);
            c.Machine("Bicycle").Behaviour<BicycleState>();
            c.Transition("Walk", "Bicycle.Start").Trigger("BicycleStart");
            c.Transition("Bicycle.Start", "Bicycle.Loop").ExitTime();
            c.Transition("Bicycle.Loop", "Bicycle.End").Trigger("BicycleStop");
            c.Transition("Bicycle.End", "Walk").ExitTime();
            GameObject karateka = Kind(EnemyTypes.Karateka, 45, 0.5f, 8, typeof(KaratekaBicycle), c, false, typeof(KaratekaEvents));
            karateka.GetComponent<KaratekaBicycle>().maxBicycleTime = 4f;
            db[(int)EnemyTypes.Karateka] = karateka;

            // Mime: after its interval it raises a wall in front (MimeStart); the wall's collider is on while the wall
            // stands (the clip's curve, ColliderCurve) and takes the projectiles; a hit on the mime or time drops it.
            c = Walker("Enemy_Mime");
            c.State("MimeWall", 8f).Event(0f, "MimeWallOn").Event(0.05f, "ColliderOn");
            c.State("MimeWallEnd", 0.4f).Event(0f, "ColliderOff");
            c.Transition("Walk", "MimeWall").Trigger("MimeStart");
            c.Transition("MimeWall", "MimeWallEnd").Trigger("Hit");
            c.Transition("MimeWall", "MimeWallEnd").ExitTime();
            c.Transition("MimeWallEnd", "Walk").ExitTime();
            GameObject mime = Kind(EnemyTypes.Mime, 35, 0.5f, 10, typeof(EnemyDamage), c, false, typeof(HipsterMimEvents),
                typeof(MimeWallEvents), typeof(ColliderCurve));
            GameObject wall = Part("MimeWall", mime.transform, typeof(MimeWall));
            wall.tag = Tags.Enemy.ToString();
            wall.layer = EnemyLayer;
            wall.transform.localPosition = new Vector3(-0.5f, 0f, 0f);
            wall.GetComponent<MimeWall>().interval = 3f;
            BoxCollider2D wallBox = Box<BoxCollider2D>(wall, 0.2f, 0.9f);
            wallBox.enabled = false;
            mime.transform.Find("Model").GetComponent<ColliderCurve>().target = wallBox;
            mime.transform.Find("Model").GetComponent<AudioSource>().clip = Blank.Clip("MimeWallHit");
            db[(int)EnemyTypes.Mime] = mime;

            // Trendsetter: starts on its balloon (BalloonRide, lifted above the towers' reach, collider off), rides,
            // falls (BalloonFallState drops the balloon, child 5) when hit or after its ride, then walks.
            c = Walker("Enemy_Trendsetter");
            c.State("BalloonStart", 0.5f);
            c.State("BalloonRide1", 12f).Behaviour<BalloonRide1State>();
            c.State("BalloonFall", 1f).Behaviour<BalloonFallState>();
            c.Transition("Walk", "BalloonStart").Trigger("BalloonStart");
            c.Transition("BalloonStart", "BalloonRide1").ExitTime();
            c.Transition("BalloonRide1", "BalloonFall").Trigger("Hit");
            c.Transition("BalloonRide1", "BalloonFall").ExitTime();
            c.Transition("BalloonFall", "Walk").ExitTime();
            GameObject trend = Kind(EnemyTypes.Trendsetter, 30, 0.5f, 10, typeof(EnemyDamage), c, false, typeof(Trendsetter));
            trend.GetComponent<EnemyStats>().moveModifier.modifiers = ModifiedState.BalloonRide;
            Trendsetter ts = trend.GetComponentInChildren<Trendsetter>();
            ts.yOffset = 0.5f;
            ts.scale = 1f;
            // Landed, it stays lifted: a taller body keeps it in reach of the guns of its row.
            foreach (BoxCollider2D box in new[] { trend.GetComponent<BoxCollider2D>(), trend.transform.Find("EnemyClick").GetComponent<BoxCollider2D>() })
            {
                box.size = new Vector2(0.6f, 1.6f);
                box.offset = new Vector2(0f, -0.4f);
            }
            foreach (string part in new[] { "Shadow", "Basket", "Rope", "Balloon" })
                Part(part, trend.transform, typeof(SpriteRenderer));
            db[(int)EnemyTypes.Trendsetter] = trend;

            // What: a covered hipster (animator on the root, beside WhatUncover; no EnemyDeath) with its walk
            // variants; out of health or time it uncovers and a runner steps out (ReplaceHipster).
            db[(int)EnemyTypes.What] = What();

            // Tofu thrower: stops in range of a tower and throws tofu (TofuEvents -> TofuDamage) along an arc.
            c = Walker("Enemy_Tofu_Any_5", null, true, (0.3f, "Attack"), (0.55f, "EndClip"));
            GameObject tofu = Kind(EnemyTypes.Tofu_Any_5, 30, 0.5f, 0, typeof(TofuDamage), c, false, typeof(TofuEvents));
            tofu.GetComponent<EnemyDamage>().attackRange = 2f;
            tofu.GetComponent<EnemyDamage>().cooldown = 3f;
            tofu.GetComponent<TofuDamage>().projectilePrefab = Tofu();
            db[(int)EnemyTypes.Tofu_Any_5] = tofu;

            // Photographer and Weirdo: their gun fires a tower power (a photo freezes, a cloth covers).
            c = Walker("Enemy_Photographer");
            Shooter(c);
            GameObject photographer = Kind(EnemyTypes.Photographer, 30, 0.5f, 10, typeof(EnemyDamage), c, false, typeof(EnemyShoot));
            GameObject photo = Part("Powerup_FreezeTower", null, typeof(PowerupFreezeTower));
            PowerupFreezeTower pf = photo.GetComponent<PowerupFreezeTower>();
            pf.duration = 5f;
            pf.grayShader = Shader.Find("Gray");
            pf.photoPrefab = Part("Photo", null, typeof(SpriteRenderer));
            pf.borderPrefab = Part("PhotoBorder", null, typeof(SpriteRenderer));
            pf.minAngle = -15f;
            pf.maxAngle = 15f;
            EnemyGun(photographer.transform.Find("Model").gameObject, photo, 8f, 2);
            db[(int)EnemyTypes.Photographer] = photographer;

            c = Walker("Enemy_Weirdo");
            Shooter(c);
            GameObject weirdo = Kind(EnemyTypes.Weirdo, 35, 0.5f, 10, typeof(EnemyDamage), c, false, typeof(EnemyShoot));
            GameObject cloth = Part("Powerup_Cloth", null, typeof(PowerupCloth));
            PowerupCloth pc = cloth.GetComponent<PowerupCloth>();
            pc.duration = 6f;
            pc.grayShader = Shader.Find("Gray");
            pc.clothPrefab = Part("Cloth", null, typeof(SpriteRenderer));
            pc.minAngle = -10f;
            pc.maxAngle = 10f;
            EnemyGun(weirdo.transform.Find("Model").gameObject, cloth, 8f, 1);
            db[(int)EnemyTypes.Weirdo] = weirdo;

            // Writer (a typewriter sound on each hit) and Poet: walkers.
            GameObject writer = Kind(EnemyTypes.Writer, 35, 0.45f, 10, typeof(EnemyDamage), Walker("Enemy_Writer"), false);
            writer.AddComponent<AudioSource>().clip = Blank.Clip("TypeWriter");
            writer.AddComponent<TypeWriterEvents>();
            db[(int)EnemyTypes.Writer] = writer;
            db[(int)EnemyTypes.Poet] = Kind(EnemyTypes.Poet, 30, 0.5f, 10, typeof(EnemyDamage), Walker("Enemy_Poet"), false);
        }

        /// <summary>Walk (or the given first state), Attack (with the events given), Hit, Death (DeathState, unless the
        /// kind has its own) and Trap; add the kind's own states.</summary>
        static AnimController Walker(string name, string first = null, bool death = true, params (float time, string method)[] attackEvents)
        {
            var c = new AnimController(name);
            if (first != null)
                c.Default(first);
            c.State("Walk", 1f, loop: true);
            if (death)
                c.State("Death", 1f).Behaviour<DeathState>();
            AnimState attack = c.State("Attack", 0.6f);
            foreach (var (time, method) in attackEvents)
                attack.Event(time, method);
            c.State("Hit", 0.2f);
            c.State("Trap", 1f);
            c.Transition("Walk", "Attack").Trigger("Attack");
            c.Transition("Attack", "Walk").Trigger("StopAttack");
            c.Transition("Attack", "Attack").Trigger("Attack");
            c.Transition("Walk", "Hit").Trigger("Hit");
            c.Transition("Hit", "Walk").ExitTime();
            c.AnyState("Death").Trigger("Death");
            c.AnyState("Trap").Trigger("Trap");
            return c;
        }

        /// <summary>Shoot (an enemy gun's "Shoot" trigger): fires as it starts, while the target the gun has just found is
        /// still there (the tower powers need one); the loop step ends at its end.</summary>
        static void Shooter(AnimController c)
        {
            c.State("Shoot", 0.6f).Event(0f, "CreateProjectiles").Event(0.55f, "OnLoopStepEnded");
            c.Transition("Walk", "Shoot").Trigger("Shoot");
            c.Transition("Shoot", "Walk").ExitTime();
        }

        /// <summary>An enemy root as the basic ones (tag Enemy, layer 12, EnemyClick child on layer 16) with the kind's
        /// damage script and ShaderOverlayAnim; the animator and the extra components go on "Model", or on the root.</summary>
        static GameObject Kind(EnemyTypes type, int health, float speed, int damage, Type damageType, AnimController c, bool rootAnimated,
            params Type[] extra)
        {
            GameObject e = Part("Enemy_" + type, null, typeof(EnemyStats), typeof(EnemyMove), typeof(EnemyHealth), typeof(EnemyDeath),
                damageType, typeof(StateMachine), typeof(Rigidbody2D), typeof(Flashing), typeof(ShaderOverlayAnim));
            Body(e, type, health, speed);
            Attacks(e, damage);

            GameObject model = rootAnimated ? e : Part("Model", e.transform);
            foreach (Type t in new[] { typeof(SpriteRenderer), typeof(Animator), typeof(HipsterBasicEvents), typeof(AudioSource) })
                if (model.GetComponent(t) == null)
                    model.AddComponent(t);
            foreach (Type t in extra)
                model.AddComponent(t);
            model.GetComponent<SpriteRenderer>().sharedMaterial = hipsterMaterial;
            Animated(model, c);
            Click(e);
            return e;
        }

        static void Body(GameObject e, EnemyTypes type, int health, float speed)
        {
            e.tag = Tags.Enemy.ToString();
            e.layer = EnemyLayer;
            Box<BoxCollider2D>(e, 0.6f, 0.8f);
            e.GetComponent<Flashing>().enabled = false;
            e.GetComponent<EnemyStats>().type = type;
            e.GetComponent<EnemyMove>().movementSpeed = speed;
            EnemyHealth h = e.GetComponent<EnemyHealth>();
            h.initialHealth = health;
            h.health = health;
            if (e.GetComponent<EnemyDeath>() != null)
                e.GetComponent<EnemyDeath>().destroyDelay = 3f;
            ShaderOverlayAnim o = e.GetComponent<ShaderOverlayAnim>();
            if (o == null)
                return;
            o.HitOverlayColor = new Color(1f, 1f, 1f, 0.8f);
            o.hitDuration = 0.1f;
            o.HotOverlayColor = new Color(1f, 0.3f, 0f, 0.6f);
            o.CoolOverlayColor = new Color(0.3f, 0.6f, 1f, 0.6f);
            o.InfestOverlayColor = new Color(0.4f, 0.8f, 0.2f, 0.6f);
            o.infestDuration = 0.5f;
        }

        /// <summary>EnemyDamage: hits the first tower in its row, in reach, every second.</summary>
        static void Attacks(GameObject e, int damage)
        {
            EnemyDamage d = e.GetComponent<EnemyDamage>();
            d.demage = damage;
            d.cooldown = 1f;
            d.attackDirection = Vector2.left;
            d.attackRange = 0.5f;
            d.targetLayer = 1 << TowerLayer;
            d.targetTag = Tags.Tower;
        }

        static void Click(GameObject e)
        {
            GameObject click = Part("EnemyClick", e.transform, typeof(EnemyClick));
            click.layer = EnemyClickLayer;
            click.transform.localPosition = new Vector3(0f, 0f, -0.5f);
            Box<BoxCollider2D>(click, 0.6f, 0.8f);
        }

        /// <summary>The enemy's gun (on the animated object, where the clip's events reach it): aims left along its row
        /// at towers.</summary>
        static EnemyShoot EnemyGun(GameObject holder, GameObject projectile, float cooldown, int shootCount)
        {
            GenericShoot g = holder.GetComponent<GenericShoot>();
            g.projectiles = new[] { projectile };
            g.cooldown = cooldown;
            g.shootCount = shootCount;
            g.targetDetectionMode = TargetDetectionMode.ONE_ROW;
            g.detectionDir = Vector2.left;
            g.layerMask = 1 << TowerLayer;
            return g as EnemyShoot;
        }

        /// <summary>A projectile flying left that hurts the first Tower-tagged collider it touches.</summary>
        static GameObject EnemyProjectile(string name, int damage, float speed) =>
            BossProjectile(name, typeof(Projectile), damage, speed);

        /// <summary>A standing projectile (a splash, a blast) that hits a tower it covers and ends with its clip.</summary>
        static GameObject Effect(string name, float seconds) => EndsWithClip(EnemyProjectile(name, 0, 0f), seconds);

        static GameObject What()
        {
            var c = new AnimController("Enemy_What");
            c.State("Walk", 0.2f).Behaviour<WhatMoveWalkState>();
            c.State("WalkNormal", 0.8f, loop: true).Behaviour(new what_walk_normal_state { numLoops = 3 });
            c.State("WalkFast", 1.5f).Behaviour<what_walk_fast_state>();
            c.State("StopBegin", 0.8f).Behaviour<what_walk_stop_begin_state>();
            c.State("StopEnd", 0.8f).Behaviour<what_walk_stop_end_state>();
            c.State("Attack", 0.6f).Behaviour<WhatAttackState>();
            c.State("Uncover", 1f).Event(0.5f, "ReplaceHipster");
            c.State("Uncovered", 1f, loop: true);
            c.Transition("Walk", "WalkNormal").Int("WalkIndex", 1);
            c.Transition("Walk", "WalkFast").Int("WalkIndex", 2);
            c.Transition("Walk", "StopBegin").Int("WalkIndex", 3);
            c.Transition("WalkNormal", "Walk").Int("WalkIndex", 0);
            c.Transition("WalkFast", "Walk").ExitTime();
            c.Transition("StopBegin", "StopEnd").ExitTime();
            c.Transition("StopEnd", "Walk").ExitTime();
            foreach (string s in new[] { "Walk", "WalkNormal", "WalkFast" })
                c.Transition(s, "Attack").Trigger("Attack");
            c.Transition("Attack", "Attack").Trigger("Attack");
            c.Transition("Attack", "Walk").Trigger("StopAttack");
            c.AnyState("Uncover").Trigger("Uncover");
            c.Transition("Uncover", "Uncovered").ExitTime();

            GameObject e = Part("Enemy_What", null, typeof(EnemyStats), typeof(EnemyMove), typeof(EnemyHealth), typeof(EnemyDamage),
                typeof(StateMachine), typeof(Rigidbody2D), typeof(Flashing), typeof(ShaderOverlayAnim), typeof(WhatUncover),
                typeof(SpriteRenderer), typeof(Animator));
            Body(e, EnemyTypes.What, 40, 0.5f);
            e.GetComponent<SpriteRenderer>().sharedMaterial = hipsterMaterial;
            Attacks(e, 10);
            WhatUncover w = e.GetComponent<WhatUncover>();
            w.replaceType = EnemyTypes.Runner;
            w.useCooldown = true;
            w.cooldown = 12f;
            Animated(e, c);
            Click(e);
            return e;
        }

        /// <summary>The thrown tofu: tagged Enemy (a wave waits for it), flies its arc (DOTweenPath) onto the tower in
        /// front; a tap on its TofuClick (layer 16) destroys it first.</summary>
        static GameObject Tofu()
        {
            GameObject go = Part("Projectile_Tofu", null, typeof(TofuProjectile), typeof(Rigidbody2D), typeof(SpriteRenderer),
                typeof(DG.Tweening.DOTweenPath));
            go.tag = Tags.Enemy.ToString();
            go.layer = NoRaycastLayer;
            Box<BoxCollider2D>(go, 0.3f, 0.3f);
            TofuProjectile t = go.GetComponent<TofuProjectile>();
            t.damage = 20;
            t.targetTag = Tags.Tower;
            t.targetLayer = 1 << TowerLayer;
            t.ySnapDuration = 0.3f;
            t.hitProjectiles = new[] { Effect("Projectile_TofuSplash", 0.4f) };
            t.tapProjectiles = new[] { Effect("Projectile_TofuPoof", 0.3f) };
            var path = go.GetComponent<DG.Tweening.DOTweenPath>();
            path.relative = true;
            path.duration = 2f;
            path.wps = new List<Vector3> { new Vector3(-1.4f, 1f, 0f), new Vector3(-2.8f, 0f, 0f) };
            GameObject click = Part("TofuClick", go.transform, typeof(TofuClick));
            click.layer = EnemyClickLayer;
            click.transform.localPosition = new Vector3(0f, 0f, -0.5f);
            Box<BoxCollider2D>(click, 0.5f, 0.5f);
            return go;
        }

        // ---- the kinds in the levels' waves ----

        static readonly Dictionary<string, EnemyTypes[]> kindsByLevel = new Dictionary<string, EnemyTypes[]>
        {
            { "A03", new[] { EnemyTypes.Skater } }, { "A04", new[] { EnemyTypes.Bomber } },
            { "A06", new[] { EnemyTypes.Writer, EnemyTypes.Poet } }, { "A07", new[] { EnemyTypes.Lumpex } },
            { "A08", new[] { EnemyTypes.Karateka } }, { "A09", new[] { EnemyTypes.Mime } },
            { "A11", new[] { EnemyTypes.Trendsetter } }, { "A12", new[] { EnemyTypes.What } },
            { "A13", new[] { EnemyTypes.Tofu_Any_5 } }, { "A14", new[] { EnemyTypes.Photographer } },
            { "B01", new[] { EnemyTypes.Weirdo } }, { "B02", new[] { EnemyTypes.None } /* Bomberman */ },
            { "B03", new[] { EnemyTypes.Skater, EnemyTypes.Karateka } }, { "B04", new[] { EnemyTypes.Bomber, EnemyTypes.Mime } },
            { "B05", new[] { EnemyTypes.Lumpex, EnemyTypes.Poet } }, { "B06", new[] { EnemyTypes.Trendsetter, EnemyTypes.Writer } },
            { "B07", new[] { EnemyTypes.What, EnemyTypes.Tofu_Any_5 } }, { "B08", new[] { EnemyTypes.Photographer, EnemyTypes.Weirdo } },
            { "B09", new[] { EnemyTypes.None, EnemyTypes.Mime } }, { "B10", new[] { EnemyTypes.Karateka, EnemyTypes.Trendsetter } },
            { "B11", new[] { EnemyTypes.What, EnemyTypes.Lumpex } }, { "B12", new[] { EnemyTypes.Tofu_Any_5, EnemyTypes.Skater } },
            { "B13", new[] { EnemyTypes.Photographer, EnemyTypes.Bomber } }, { "B14", new[] { EnemyTypes.Weirdo, EnemyTypes.What } },
        };

        /// <summary>Adds the level's kinds (one of each) to its wave number <paramref name="wave"/>, between the others,
        /// in the middle rows. None stands for the Bomberman (a Bomber spawned from its own prefab).</summary>
        public static void LevelKinds(string sceneName, int wave, List<EnemyDescriptor> enemies)
        {
            if (!kindsByLevel.TryGetValue(sceneName, out EnemyTypes[] kinds))
                return;
            for (int j = 0; j < kinds.Length; j++)
            {
                int row = 1 + (wave + j) % 3;
                enemies.Add(new EnemyDescriptor
                {
                    enemyType = kinds[j] == EnemyTypes.None ? EnemyTypes.Bomber : kinds[j],
                    prefab = kinds[j] == EnemyTypes.None ? Bomberman : null,
                    cooldown = 2.5f + j * 4f,
                    spawner1 = row == 1, spawner2 = row == 2, spawner3 = row == 3
                });
            }
        }
    }

    /// <summary>
    /// Stands in for a clip's curve on a collider's enabled flag (the mime's wall): the clip's events switch it.
    /// </summary>
    public class ColliderCurve : MonoBehaviour
    {
        public Collider2D target;

        void ColliderOn() { target.enabled = true; }

        void ColliderOff() { target.enabled = false; }
    }
}
