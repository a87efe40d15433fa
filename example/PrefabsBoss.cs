using System;
using StandIn;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The bosses of A15 (BossLogic) and B15 (BossLogic2, which walks right before it dies), and the boss waves of
    /// those levels. A boss root holds its brain (BossLogic, EnemyBossMove, BossIdle, EnemyHealth, StateMachine), then
    /// the phase models A-D as children 0-3 (Animator and BossJukeboxEvents; StageReplaceinstance switches them), the
    /// guns "gun0".."gun4", "Throw", "Fall", "KillCollider" (BossJukeboxDamage), "ZOffset" (BossZOffsetAdjuster) and
    /// "EnemyClick". The phase animator's states send the animation events and run the state behaviours BossLogic
    /// relies on; Main (BossMainState) asks BossLogic.SetNextState for the next action.
    /// </summary>
    public static partial class Prefabs
    {
        static void BuildBosses(EnemyDatabase enemies)
        {
            GameObject[] db = enemies.database.database;
            db[(int)EnemyTypes.BossA] = Boss(EnemyTypes.BossA, typeof(BossLogic), 400, EnemyTypes.Basic);
            db[(int)EnemyTypes.BossB] = Boss(EnemyTypes.BossB, typeof(BossLogic2), 500, EnemyTypes.Runner);
        }

        /// <summary>A projectile of the boss: flies along its direction (or in an arc onto a tile) and hurts towers.</summary>
        static GameObject BossProjectile(string name, Type kind, int damage, float speed)
        {
            GameObject go = Part(name, null, kind, typeof(Rigidbody2D), typeof(SpriteRenderer));
            go.layer = NoRaycastLayer;
            Box<BoxCollider2D>(go, 0.3f, 0.3f);
            Projectile p = go.GetComponent<Projectile>();
            p.damage = damage;
            p.movementSpeed = speed;
            p.initialDirection = Vector3.left;
            p.targetTag = Tags.Tower;
            return go;
        }

        static GameObject Boss(EnemyTypes type, Type logic, int health, EnemyTypes tanker)
        {
            string name = "Enemy_" + type;
            GameObject b = Part(name, null, logic, typeof(EnemyBossMove), typeof(BossIdle), typeof(EnemyHealth), typeof(EnemyStats),
                typeof(StateMachine), typeof(Rigidbody2D), typeof(Flashing));
            b.tag = Tags.Enemy.ToString();
            b.layer = EnemyLayer;
            Box<BoxCollider2D>(b, 1.2f, 0.9f);
            b.GetComponent<Flashing>().enabled = false;
            b.GetComponent<EnemyStats>().type = type;
            EnemyHealth h = b.GetComponent<EnemyHealth>();
            h.health = h.initialHealth = health;
            EnemyBossMove move = b.GetComponent<EnemyBossMove>();
            move.moveSpeed = 1.5f;
            // The right five columns (TileTaken.columnIndex counts from the right).
            move.maxColumnIndex = 4;

            BossLogic bl = b.GetComponent<BossLogic>();
            // Walk onto the field (row 2, last column), then a first idle; then the weighted picks per phase.
            bl.preStageLogic = new[]
            {
                new PreStageEntry { state = BossState.Move, tileRow = 2, tileColumn = LevelScene.Columns - 1 },
                new PreStageEntry { state = BossState.Idle, idleIdx = 1 }
            };
            int q = health / 4;
            bl.stageLogic = new[] { Stage("A", 3 * q, 0f), Stage("B", 2 * q, 1f), Stage("C", q, 1f), Stage("D", 1, 2f) };

            GameObject roar = Part(name + "_Roar", null, typeof(AudioSource), typeof(BossSounds));
            roar.GetComponent<BossSounds>().clip = Blank.Clip(name + "_roar", 1f);
            AnimController controller = BossController(name, roar);
            for (int i = 0; i < 4; i++)
            {
                GameObject phase = Part("Phase" + "ABCD"[i], b.transform, typeof(SpriteRenderer), typeof(Animator), typeof(BossJukeboxEvents),
                    typeof(AudioSource));
                Animated(phase, controller);
                BossJukeboxEvents ev = phase.GetComponent<BossJukeboxEvents>();
                ev.enemyType = tanker;
                ev.swapMaterial = Blank.Material(name + "_dead");
                phase.SetActive(i == 0);
            }

            GameObject vinyl = BossProjectile(name + "_Vinyl", typeof(ProjectileVinyl), 25, 3f);
            for (int i = 0; i < 5; i++)
            {
                // One gun per row around the boss: gun2 shoots along its own row.
                BossJukeboxShoot gun = Part("gun" + i, b.transform, typeof(BossJukeboxShoot)).GetComponent<BossJukeboxShoot>();
                gun.transform.localPosition = new Vector3(-0.7f, i - 2, 0f);
                gun.projectiles = new[] { vinyl };
                gun.shootCount = 2;
            }
            BossJukeboxThrow thr = Part("Throw", b.transform, typeof(BossJukeboxThrow)).GetComponent<BossJukeboxThrow>();
            GameObject apple = BossProjectile(name + "_Apple", typeof(ProjectileJukebox1), 40, 5f);
            apple.GetComponent<ProjectileJukebox1>().height = 1.5f;
            thr.projectiles = new[] { apple };
            thr.shootCount = 1;
            thr.detectTarget = true;
            thr.alertPrefab = Effect(name + "_Alert");
            thr.transform.localPosition = new Vector3(-0.3f, 0.5f, 0f);
            BossJukeboxFall fall = Part("Fall", b.transform, typeof(BossJukeboxFall)).GetComponent<BossJukeboxFall>();
            fall.projectiles = new[] { BossProjectile(name + "_Shockwave", typeof(Projectile), 30, 4f) };
            fall.shootCount = 1;
            fall.fallAlarmPrefab = Effect(name + "_FallAlarm");

            GameObject kill = Part("KillCollider", b.transform, typeof(BossJukeboxDamage));
            kill.layer = NoRaycastLayer;
            Box<BoxCollider2D>(kill, 1.3f, 0.9f).enabled = false;
            GameObject z = Part("ZOffset", b.transform, typeof(BossZOffsetAdjuster));
            z.layer = NoRaycastLayer;
            Box<BoxCollider2D>(z, 0.1f, 0.1f);
            GameObject click = Part("EnemyClick", b.transform, typeof(EnemyClick));
            click.layer = EnemyClickLayer;
            click.transform.localPosition = new Vector3(0f, 0f, -0.5f);
            Box<BoxCollider2D>(click, 1.2f, 0.9f);
            return b;
        }

        /// <summary>Phase weights: move, idle, throw, shoot, fall; all four walk directions; gun2 (own row) first.</summary>
        static StageEntry Stage(string name, int threshold, float fall)
        {
            return new StageEntry
            {
                stageName = name, healthTreshold = threshold,
                moveChance = 2f, idleChance = 1f, throwChance = 1f, shootChance = 2f, fallChance = fall,
                walkLeft = 1f, walkRight = 1f, walkUp = 1f, walkDown = 1f,
                gun1chance = 1f, gun2chance = 3f, gun3chance = 1f
            };
        }

        /// <summary>
        /// The phase model's controller. Appear, then Main (BossMainState; re-entered each second so a pick that
        /// started nothing is asked again). Moves: Move*, Move*Loop (BossMoveLoopState), Move*Stop (Slide*) back
        /// to Main on EndMove; StartFalling leaves the left loop into Fall (kill collider, GroundHit). Idle.Idle1/2
        /// by IdleIndex (BossIdleState on the machine; Idle2 calls a tanker), Throw (ThrowApple), Shoot (ShootVinyl
        /// until StopShooting), ChangeToB/C/D (StageReplaceinstance swaps the phase child; tankers and a roar),
        /// Death (material, flashing, then RunRight: the boss leaves the field to the right).
        /// </summary>
        static AnimController BossController(string name, GameObject roar)
        {
            var c = new AnimController(name);
            c.State("Appear", 1f);
            c.State("Main", 1f, loop: true).Behaviour<BossMainState>();
            c.Transition("Appear", "Main").ExitTime();
            foreach (string d in new[] { "Left", "Right", "Up", "Down" })
            {
                c.State("Move" + d, 0.3f);
                c.State("Move" + d + "Loop", 0.5f, loop: true).Behaviour<BossMoveLoopState>();
                c.State("Move" + d + "Stop", 0.4f).Event(0f, d == "Left" || d == "Right" ? "Slide" + d : "SlideVertical");
                c.Transition("Main", "Move" + d).Trigger("StartMoving" + d);
                c.Transition("Move" + d, "Move" + d + "Loop").ExitTime();
                c.Transition("Move" + d + "Loop", "Move" + d + "Stop").Trigger("StopMoving");
                c.Transition("Move" + d + "Loop", "Main").Trigger("EndMove");
                c.Transition("Move" + d + "Stop", "Main").Trigger("EndMove").ExitTime();
            }
            c.State("Fall", 1.2f).Event(0.1f, "KillColliderOn").Event(0.5f, "GroundHit").Event(0.5f, "ShakeCamera").Event(0.9f, "KillColliderOff");
            c.Transition("MoveLeftLoop", "Fall").Trigger("StartFalling");
            c.Transition("Fall", "Main").Trigger("EndMove").ExitTime();

            c.State("Idle.Idle1", 1.5f);
            c.State("Idle.Idle2", 2f).Event(1f, "Tanker2");
            c.Machine("Idle").Behaviour<BossIdleState>();
            for (int i = 1; i <= 2; i++)
            {
                c.Transition("Main", "Idle.Idle" + i).Trigger("StartIdle").Int("IdleIndex", i);
                c.Transition("Idle.Idle" + i, "Main").ExitTime();
            }
            c.State("Throw", 1f).Event(0.5f, "ThrowApple");
            c.Transition("Main", "Throw").Trigger("StartThrowing");
            c.Transition("Throw", "Main").ExitTime();
            c.State("Shoot", 0.6f, loop: true).Event(0.3f, "ShootVinyl");
            c.Transition("Main", "Shoot").Trigger("StartShooting");
            c.Transition("Shoot", "Main").Trigger("StopShooting");

            foreach (BossPhaseChange p in new[] { BossPhaseChange.ToB, BossPhaseChange.ToC, BossPhaseChange.ToD })
            {
                string s = "ChangeTo" + p.ToString().Substring(2);
                c.State(s, 1.5f).Behaviour(new StageReplaceinstance { phaseChange = p })
                    .Event(0.2f, "ShakeCamera").Event(0.3f, "PlaySound", roar).Event(0.8f, "Tanker1").Event(1f, "Tanker3");
                c.Transition("Main", s).Trigger(s);
                c.Transition(s, "Out").ExitTime();
            }
            c.State("Out", 1f, loop: true);
            c.State("Death", 2f).Event(0.1f, "MaterialSwap").Event(0.2f, "EnableFlashing").Event(1.5f, "RunRight");
            c.Transition("Main", "Death").Trigger("ChangeToDeath");
            c.Transition("Death", "MoveRight").Trigger("StartMovingRight");
            c.Transition("Main", "Main").ExitTime();
            return c;
        }

        /// <summary>
        /// A15/B15: after the level's own waves, "Wave_BossAppears" (spawns the boss, shows UI_Tween_Boss, ends a few
        /// seconds later), then one BossWave per phase A-D ("Wave_Boss_A".."D"), each rolling sets of hipsters while
        /// the boss is in its phase; "Wave_BossEnd" then hides the boss panel and waits while the sets of phases the
        /// boss skipped or outlived still come (an activated wave spawns its set even after it is done).
        /// </summary>
        public static void BossWaves(Transform waves, bool b)
        {
            TutorialWave appear = WaveParts(Scenes.Obj("Wave_BossAppears", waves, typeof(TutorialWave)).GetComponent<TutorialWave>());
            appear.enemyTypes = new[] { new EnemyDescriptor { enemyType = b ? EnemyTypes.BossB : EnemyTypes.BossA, cooldown = 0.5f, spawner2 = true } };
            appear.activateGUIPart = GUIPartsActivation.BossProgress;
            appear.demageCondition = 1f;
            appear.waveDuration = 4f;
            appear.delayIn = 1f;
            GameObject[] db = target.enemyDatabase.database.database;
            Func<EnemyTypes, float, int, EnemyDescriptor> e = (t, cd, row) => new EnemyDescriptor
            {
                prefab = db[(int)t], cooldown = cd, spawner1 = row == 1, spawner2 = row == 2, spawner3 = row == 3
            };
            foreach (string stage in new[] { "A", "B", "C", "D" })
            {
                BossWave w = WaveParts(Scenes.Obj("Wave_Boss_" + stage, waves, typeof(BossWave)).GetComponent<BossWave>());
                w.stage = stage;
                w.demageCondition = 1f;
                w.delayIn = 2f;
                w.bossWaves = new[]
                {
                    new BossWaveEntry { enemyTypes = new[] { e(EnemyTypes.Basic, 1f, 1), e(EnemyTypes.Basic, 3f, 3) } },
                    new BossWaveEntry { enemyTypes = new[] { e(b ? EnemyTypes.Tough : EnemyTypes.Runner, 2f, 2) } }
                };
            }
            TutorialWave end = WaveParts(Scenes.Obj("Wave_BossEnd", waves, typeof(TutorialWave)).GetComponent<TutorialWave>());
            end.deactivateGUIPart = GUIPartsActivation.BossProgress;
            end.demageCondition = 1f;
            end.waveDuration = 6f;
        }
    }
}
