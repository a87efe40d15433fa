using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Example
{
    /// <summary>
    /// The prefab assets the level side needs (towers, enemies, projectiles, powers, pickups, the common waves) and the
    /// level entries, put into GameLogic as its inspector would hold them. Built once; a reset engine builds them anew.
    /// </summary>
    public static partial class Prefabs
    {
        public const int TowerLayer = 8, TileLayer = 11, EnemyLayer = 12, EnemyClickLayer = 16, NoRaycastLayer = 2, CoffeeLayer = 9;
        /// <summary>A tower's TowerClick, apart from its root's layer 8 that enemies aim at (so a dead tower, whose
        /// Rigidbody2D is gone, is not hit through its click collider); the tower powers aim at it.</summary>
        public const int TowerClickLayer = 13;

        static GameObject holder;
        static GameLogic target;
        /// <summary>Tower descriptor prefabs by type (null where the type is not built).</summary>
        public static GameObject[] TowerDescriptors => target.towerDescriptorDatabase.database.database;
        public static GameObject[] PowerDescriptors => target.powerupDescriptorDatabase.database.database;

        public static void FillGameLogic(GameLogic gl)
        {
            target = gl;
            if (holder == null)
                holder = Engine.NewPrefab("Databases", typeof(TowerDatabase), typeof(TowerDatabase), typeof(PowerupDatabase),
                    typeof(PowerupDatabase), typeof(EnemyDatabase), typeof(EnemyDatabase));
            TowerDatabase[] tdb = holder.GetComponents<TowerDatabase>();
            PowerupDatabase[] pdb = holder.GetComponents<PowerupDatabase>();
            EnemyDatabase[] edb = holder.GetComponents<EnemyDatabase>();
            gl.towerDatabase = tdb[0];
            gl.towerDescriptorDatabase = tdb[1];
            gl.powerupDatabase = pdb[0];
            gl.powerupDescriptorDatabase = pdb[1];
            gl.enemyDatabase = edb[0];
            gl.enemyDescriptorDatabase = edb[1];
            if (tdb[0].database == null)
            {
                BuildTowers(tdb[0], tdb[1]);
                BuildEnemies(edb[0], edb[1]);
                BuildPowers(pdb[0], pdb[1]);
                BuildPickups(gl.globalDescriptor);
                BuildCommonWaves(gl.globalDescriptor.commonWaves);
                BuildExtras(tdb[0], tdb[1], edb[0], edb[1]);
                BuildPowerKinds(pdb[0], pdb[1], edb[0]);
            }
            else
            {
                gl.globalDescriptor.cashPrefabs = cash;
                gl.globalDescriptor.commonWaves = commonWaves;
            }
            gl.moneyManager.hitCashChance = 30f;
            gl.levels = LevelEntries();
        }

        // ---- small builders shared by the prefab files ----

        /// <summary>A prefab root (parent null) or a part under one.</summary>
        internal static GameObject Part(string name, Transform parent, params Type[] components)
        {
            if (parent == null)
                return Engine.NewPrefab(name, components);
            return Scenes.Obj(name, parent, components);
        }

        internal static T Box<T>(GameObject go, float w, float h, bool trigger = true) where T : Collider2D
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
            return box as T;
        }

        internal static Animator Animated(GameObject go, AnimController controller)
        {
            Animator a = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
            a.runtimeAnimatorController = controller;
            return a;
        }

        /// <summary>Fields the inspector leaves empty (not null) on a wave, and its column condition out of reach.</summary>
        internal static T WaveParts<T>(T w) where T : Wave
        {
            w.spawnCollectables = new List<GameObject>();
            w.columnCondition = 1000f;
            w.instantiatePrefabs = new GameObject[0];
            if (w.enemyTypes == null)
                w.enemyTypes = new EnemyDescriptor[0];
            if (w is TutorialWave t)
            {
                t.activationPrefabs = new GameObject[0];
                t.onOnlyPrefabs = new GameObject[0];
                t.animationButtons = new GameObject[0];
                t.tweenAnims = new GameObject[0];
                t.tutorialToken = t.characterName = t.dialogueToken = t.dialogueTrigger = string.Empty;
                // Every other completion check is set out of reach, so only the wave's own one counts.
                t.coffeAmount = t.moneyAmount = t.towerAmount = t.deletedTowersAmount = int.MaxValue;
            }
            return w;
        }
    }

    /// <summary>
    /// The engine's EventTrigger with one PointerDown entry: calls a no-argument method of a component when the
    /// pointer goes down on this object (the slots and selectors are wired this way, so a drag starts with it too).
    /// </summary>
    public class PointerDownTrigger : MonoBehaviour, IPointerDownHandler
    {
        public UnityEvent onPointerDown = new UnityEvent();

        public void OnPointerDown(PointerEventData eventData)
        {
            onPointerDown.Invoke();
        }

        public static void Wire(GameObject go, UnityAction call)
        {
            (go.GetComponent<PointerDownTrigger>() ?? go.AddComponent<PointerDownTrigger>()).onPointerDown.AddListener(call);
        }
    }
}
