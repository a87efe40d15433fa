/*
 * Serializable per-level data with no behaviour of its own: the flags, coffee spawning, tower and
 * power choices, hidden interface parts, prizes and music clips that other code reads for one
 * level. Several values come paired with an override bool placed just before them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One level's settings, held in GameLogic.levels and read through
/// GameLogic.CurrentLevelDescriptor. A negative initialCoffeAmount means the default with upgrades.
/// </summary>
[Serializable]
public class LevelEntry
{
    /// <summary>
    /// Parts of the level's interface that are not shown when the level starts.
    /// </summary>
    [Serializable]
    public class GUIExceptionsEntry
    {
        public bool noTowerSlots;
        public bool noPowerSlots;
        public bool noCoffeeCounter;
        public bool noCashCounter;
        public bool noDeleteButton;
        public bool noSpecialAbilityButton;
        public bool noProgressBar;
    }

    public LevelIDs levelID;
    public string levelNumber;
    public bool isLastLevel;
    public bool localMoney;
    public bool dontUseStartWave;
    public bool respawnTowers;

    /// <summary>
    /// The -1 initializer puts an entry created in code into the negative case unless a level sets
    /// a value.
    /// </summary>
    public int initialCoffeAmount = -1;
    public int taskCoffeAmount;
    public GameObject coffePrefab;
    public float coffeSpawnerCooldown;
    public float coffeSpawnerBias;

    public bool overrideTowers;
    public List<GameObject> selectedTowers = new List<GameObject>();
    public TowerTypes[] preselectedTowers;
    public bool overridePowerups;
    public List<GameObject> selectedPowerups = new List<GameObject>();
    public bool overrideMaxTowerSlots;
    public int maxTowerSlots;
    public bool overrideMaxPowerSlots;
    public int maxPowerupSlots;
    public bool overridePrefs;
    public TokenDatabase overridedPrefs = new TokenDatabase();

    /// <summary>
    /// Created filled, so readers can check its flags without a null test; with every flag false,
    /// the whole interface is shown.
    /// </summary>
    public GUIExceptionsEntry GUIExceptions = new GUIExceptionsEntry();

    public GameObject prizeTower;
    public GameObject prizePower;
    public GameObject prizeSA;
    public GameObject prizeUpgrade;
    /// <summary>
    /// These are empty arrays rather than null, so loops over the rewards or binocular entries of
    /// an untouched entry run zero times.
    /// </summary>
    public TokenTypes[] rewardTokens = new TokenTypes[0];

    public BinocularEntry[] binocularsTypes = new BinocularEntry[0];
    public int binocularCrabsAmount;

    public AudioClip levelMusicClipInit;
    public AudioClip levelMusicClipStart;
    public AudioClip levelAmbientClipStart;
}
