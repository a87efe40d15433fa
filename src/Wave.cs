/*
 * Runs one wave. After Activate it waits delayIn and instantiates instantiatePrefabs. From then
 * on, each frame it ticks every EnemyDescriptor to spawn enemies, measures progress as the share
 * of total enemy health removed, tracks the furthest column any enemy reached, and spawns queued
 * collectables one at a time. ConditionSatisfied tells the wave manager the wave may end, based on
 * damage, column or elapsed duration. Update does nothing until Start has run Init and Activate
 * has set isActivated.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using System;

public class Wave : Pausable
{
    /// <summary>
    /// Raised from Activate with this wave as caller.
    /// </summary>
    public delegate void EventHandler(object caller);
    public event EventHandler waveActivatedEvent;
    public float delayIn;
    private float cd;
    public float delayOut;
    public float waveDuration;
    /// <summary>
    /// Both are set only by Activate when waveDuration is non-zero; dur then counts down each
    /// active frame.
    /// </summary>
    private bool hasDuration;
    private float dur;

    /// <summary>
    /// Compared with currentDemage, the health-removed fraction computed by CalcHealthProgress.
    /// </summary>
    public float demageCondition;
    public bool killAll;

    public float columnCondition;

    public List<GameObject> spawnCollectables;

    public bool isActivated;
    public bool isBig;

    public EnemyDescriptor[] enemyTypes;
    /// <summary>
    /// Starts as the same array as enemyTypes; AddToWave replaces it with a longer copy, so the
    /// inspector array is never grown.
    /// </summary>
    protected EnemyDescriptor[] currentEnemyTypes;
    /// <summary>
    /// Every enemy this wave instantiated or adopted; destroyed ones remain as references that test
    /// false.
    /// </summary>
    protected List<GameObject> spawned = new List<GameObject>();
    protected GameObject spawners;

    private bool _locked;
    public bool locked
    {
        get { return _locked; }
        set { _locked = value; }
    }

    private float _currentDemage;
    public float currentDemage
    {
        get { return _currentDemage; }
        set
        {
            // The progress display is refreshed only when the value changes.
            if (!Mathf.Approximately(_currentDemage, value))
            {
                _currentDemage = value;
                Singleton<GameLogic>.Instance.progressTool.UpdateWaveProgress(this);
            }
        }
    }

    public int currentColumn;

    public GameObject[] instantiatePrefabs;

    bool delayExecuted = false;

    /// <summary>
    /// Sum of the initial health of all enemies the wave counts, used as the denominator of
    /// progress.
    /// </summary>
    protected float accHealth;

    public float maxCollectableDelay;

    float collectableCd;

    protected virtual void Init()
    {
        currentEnemyTypes = enemyTypes;

        initilized = true;
    }

    /// <summary>
    /// Progress is reset through the property, so the progress display is refreshed if the value
    /// was non-zero.
    /// </summary>
    void Start()
    {
        currentDemage = 0;
        currentColumn = 0;

        cd = delayIn;

        spawners = GameObject.Find("Spawners");

        Init();
        foreach (EnemyDescriptor ed in currentEnemyTypes)
        {
            ed.SetSpawners(spawners);
            // A descriptor with no prefab and type GrandPa adds no health and keeps cd at 0, so it
            // spawns on its first tick.
            if (ed.prefab)
            {
                Health healthScr = ed.prefab.GetComponent<Health>();
                accHealth += healthScr.InitialHealth;
                ed.InitCooldown();
            }
            else if (ed.enemyType != EnemyTypes.GrandPa)
            {

                GameObject go = Singleton<GameLogic>.Instance.CurrentEnemyDatabase[(int)ed.enemyType];
                Health healthScr = go.GetComponent<Health>();
                accHealth += healthScr.InitialHealth;
                ed.InitCooldown();

            }
        }

    }

    /// <summary>
    /// Progress is the initial health of everything spawned minus the health still left, divided by
    /// accHealth. Destroyed enemies add no current health, so they count as fully damaged. For
    /// example, with accHealth 300 from three 100-health enemies, two spawned and one of them at
    /// 40, the result is (200 - 40) / 300 ≈ 0.53.
    /// </summary>
    private float CalcHealthProgress()
    {

        float currHealth = 0f;

        foreach (GameObject item in spawned)
        {
            if (item)
            {
                if (item.tag == Tags.Enemy.ToString())
                {
                    Health itemHealth = item.GetComponent<Health>();
                    if (itemHealth)
                    {
                        currHealth += itemHealth.CurrentHealth;
                    }
                }
            }
        }

        float spawnedHealth = 0f;
        foreach (EnemyDescriptor ed in currentEnemyTypes)
        {
            if (ed.spawned)
            {
                GameObject ePrefab = null;
                if (ed.prefab != null)
                {
                    ePrefab = ed.prefab;
                }
                else
                {
                    ePrefab = Singleton<GameLogic>.Instance.CurrentEnemyDatabase[(int)ed.enemyType];
                }
                spawnedHealth = spawnedHealth + ePrefab.GetComponent<Health>().InitialHealth;
            }
        }
    

        float res = spawnedHealth - currHealth;
        // Guards the division when no health was counted.
        return accHealth > 0 ? res / accHealth : 0f;

    }


    void Update()
    {

        // Order matters: delayIn must run out, and AfterDelayIn must run, before progress,
        // spawning and collectables start.
        if (!initilized)
        {
            return;
        }

        if (paused)
        {
            return;
        }

        if (!isActivated)
        {
            return;
        }




        if (!delayExecuted)
        {
            // Because the test is >=, even a delayIn of 0 spends one frame here before
            // AfterDelayIn.
            if (cd >= 0f)
            {
                cd -= Time.deltaTime;
                return;
            }
            AfterDelayIn();
            delayExecuted = true;
        }
        
        currentDemage = CalcHealthProgress();
        
        CalcCurrentColumn();
        
        // Locking freezes spawn countdowns only; progress and column tracking still update above.
        if (!_locked)
        {
            foreach (EnemyDescriptor ed in currentEnemyTypes)
            {
                GameObject go = ed.CheckDelayAndSpawn(Time.deltaTime);
                if (go != null)
                {
                    spawned.Add(go);
                }
            }
        }

        if (hasDuration && dur >= 0f)
        {
            dur -= Time.deltaTime;
        }

        // Collectables are popped from the front of the list, each after a random wait between 0
        // and maxCollectableDelay.
        if (spawnCollectables.Count > 0)
        {
            if (collectableCd > 0f)
            {
                collectableCd -= Time.deltaTime;
            }
            else
            {
                SpawnCollectable();
            }
        }

        ProtectedUpdate();

    }

    /// <summary>
    /// Hook for subclasses; it runs last on every active frame after the delay.
    /// </summary>
    protected virtual void ProtectedUpdate()
    {

    }

    /// <summary>
    /// currentColumn only grows, taking the highest column of any living spawned enemy. The wave
    /// manager is told only when it changes.
    /// </summary>
    void CalcCurrentColumn()
    {
        int prevColumn = currentColumn;

        foreach (GameObject item in spawned)
        {
            if (item)
            {

                EnemyStats itemStats = item.GetComponent<EnemyStats>();
                if (itemStats != null)
                {
                    currentColumn = Mathf.Max(currentColumn, itemStats.currentColumn);
                }

            }
        }
        if (prevColumn != currentColumn)
        {
            Singleton<GameLogic>.Instance.waveManager.OnColumnReached(currentColumn);
        }

    }

    /// <summary>
    /// A locked wave never ends. Otherwise the damage threshold ends it, or the column threshold or
    /// an expired duration ends it regardless of the kill check.
    /// </summary>
    public virtual bool ConditionSatisfied()
    {

        if (_locked)
        {
            return false;
        }

        bool result = false;

        if (currentDemage >= demageCondition)
        {
            bool killedAll = true;
            // With killAll or isBig, any living Enemy-tagged spawn that is not at the table blocks
            // the end.
            if (killAll || isBig)
            {
                foreach (GameObject item in spawned)
                {
                    if (item)
                    {

                        if (item.tag == Tags.Enemy.ToString() && !item.GetComponent<EnemyDamage>().atTable)
                        {
                            killedAll = false;
                        }
                    }
                }
                result = killedAll;
            }
            else
            {
                result = true;
            }
        }

        if (currentColumn >= columnCondition)
        {
            result = true;
        }

        // dur only goes negative after the full waveDuration has elapsed while active.
        if (hasDuration && dur < 0f) { result = true; }

        return result;

    }

    void SpawnCollectable()
    {
        if (spawnCollectables.Count == 0)
        {
            return;
        }

        collectableCd = UnityEngine.Random.Range(0f, maxCollectableDelay);

        Singleton<GameLogic>.Instance.coffeSpawner.SpawnCollectable(spawnCollectables[0]);

        spawnCollectables.RemoveAt(0);
    }

    public virtual void Activate()
    {
        isActivated = true;
        if (waveActivatedEvent != null)
        {
            waveActivatedEvent(this);
        }

        if (Singleton<GameLogic>.Instance.progressTool != null)
        {
            Singleton<GameLogic>.Instance.progressTool.UpdateWaveProgress(this);
        }

        collectableCd = UnityEngine.Random.Range(0f, maxCollectableDelay);

        // A waveDuration of 0 means no time limit.
        if (waveDuration != 0f)
        {
            hasDuration = true;
            dur = waveDuration;
        }

    }

    public virtual void AfterDelayIn()
    {
        foreach (GameObject prefab in instantiatePrefabs)
        {
            GameObject.Instantiate(prefab);
        }
    }


    bool initilized;

    /// <summary>
    /// Adopts an enemy created elsewhere. Its initial health joins accHealth, and a descriptor
    /// already marked spawned lets CalcHealthProgress count its prefab's initial health. That
    /// descriptor never runs Spawn, so it needs no spawners.
    /// </summary>
    public void AddToWave(GameObject goEnemy, GameObject enemyPrefab)
    {

        Health healthScr = goEnemy.GetComponent<Health>();
        // Initial health, as the progress formula counts the prefab's initial health.
        accHealth += healthScr.InitialHealth;

        spawned.Add(goEnemy);

        EnemyDescriptor enDescr = new EnemyDescriptor();
        enDescr.prefab = enemyPrefab;
        enDescr.spawned = true;

        // The array is grown by copying into one extra slot.
        EnemyDescriptor[] tmpArr = new EnemyDescriptor[currentEnemyTypes.Length + 1];

        for (int i = 0; i < currentEnemyTypes.Length; i++)
        {
            tmpArr[i] = currentEnemyTypes[i];
        }

        tmpArr[currentEnemyTypes.Length] = enDescr;

        currentEnemyTypes = tmpArr;
    }
}
