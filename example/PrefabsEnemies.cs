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

        static void Enemy(EnemyDatabase db, EnemyTypes type, int health, float speed, int damage)
        {
            string name = "Enemy_" + type;
            GameObject e = Part(name, null, typeof(EnemyStats), typeof(EnemyMove), typeof(EnemyHealth), typeof(EnemyDeath),
                typeof(EnemyDamage), typeof(StateMachine), typeof(Rigidbody2D), typeof(Flashing));
            Body(e, type, health, speed);
            Attacks(e, damage);

            GameObject model = Part("Model", e.transform, typeof(SpriteRenderer), typeof(Animator), typeof(HipsterBasicEvents), typeof(AudioSource));
            Animated(model, Walker(name));
            Click(e);
            db.database.database[(int)type] = e;
        }
    }
}
