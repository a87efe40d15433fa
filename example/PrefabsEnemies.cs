using System;
using StandIn;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Enemy prefabs by EnemyTypes: walkers with a click target on layer 16 and an animator whose states and
    /// behaviours the enemy scripts expect (Walk, Attack, Hit, Death with DeathState, Trap).
    /// </summary>
    public static partial class Prefabs
    {
        static void BuildEnemies(EnemyDatabase enemies, EnemyDatabase descriptors)
        {
            int n = Enum.GetValues(typeof(EnemyTypes)).Length;
            enemies.database = new EnemyDatabaseList { database = new GameObject[n] };
            descriptors.database = new EnemyDatabaseList { database = new GameObject[n] };
            Enemy(enemies, EnemyTypes.Basic, 30, 0.5f, 10);
            Enemy(enemies, EnemyTypes.BasicTutorial1, 20, 0.4f, 5);
            Enemy(enemies, EnemyTypes.Runner, 20, 1f, 10);
            Enemy(enemies, EnemyTypes.Tough, 80, 0.35f, 20);
            Enemy(enemies, EnemyTypes.Toughest, 150, 0.3f, 30);
            // The bosses of A15 and B15 (PrefabsBoss.cs).
            BuildBosses(enemies);
            // The other kinds (PrefabsEnemyKinds.cs).
            BuildEnemyKinds(enemies);
        }

        static AnimController EnemyController(string name)
        {
            var c = new AnimController(name);
            c.State("Walk", 1f, loop: true);
            c.State("Attack", 0.6f);
            c.State("Hit", 0.2f);
            c.State("Death", 1f).Behaviour<DeathState>();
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

        static void Enemy(EnemyDatabase db, EnemyTypes type, int health, float speed, int damage)
        {
            string name = "Enemy_" + type;
            GameObject e = Part(name, null, typeof(EnemyStats), typeof(EnemyMove), typeof(EnemyHealth), typeof(EnemyDeath),
                typeof(EnemyDamage), typeof(StateMachine), typeof(Rigidbody2D), typeof(Flashing));
            e.tag = Tags.Enemy.ToString();
            e.layer = EnemyLayer;
            Box<BoxCollider2D>(e, 0.6f, 0.8f);
            e.GetComponent<Flashing>().enabled = false;
            e.GetComponent<EnemyStats>().type = type;
            e.GetComponent<EnemyMove>().movementSpeed = speed;
            EnemyHealth h = e.GetComponent<EnemyHealth>();
            h.initialHealth = health;
            h.health = health;
            e.GetComponent<EnemyDeath>().destroyDelay = 3f;
            EnemyDamage d = e.GetComponent<EnemyDamage>();
            d.demage = damage;
            d.cooldown = 1f;
            d.attackDirection = Vector2.left;
            d.attackRange = 0.5f;
            d.targetLayer = 1 << TowerLayer;
            d.targetTag = Tags.Tower;

            GameObject model = Part("Model", e.transform, typeof(SpriteRenderer), typeof(Animator), typeof(HipsterBasicEvents), typeof(AudioSource));
            Animated(model, EnemyController(name));
            GameObject click = Part("EnemyClick", e.transform, typeof(EnemyClick));
            click.layer = EnemyClickLayer;
            click.transform.localPosition = new Vector3(0f, 0f, -0.5f);
            Box<BoxCollider2D>(click, 0.6f, 0.8f);
            db.database.database[(int)type] = e;
        }
    }
}
