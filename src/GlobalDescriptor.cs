using System;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// The game's global settings (prefabs, sounds, common waves, mixer, cash chances). Plain
/// serializable data held by GameLogic.globalDescriptor rather than a component: it has no
/// behaviour and no scene object of its own. Every group starts filled, so only values are set.
/// </summary>
[Serializable]
public class GlobalDescriptor
{
    [Serializable]
    public class GUISounds
    {
        public AudioClip bonusDisabled;
        public AudioClip bonusSelect;
        public AudioClip deleteSelect;
        public AudioClip deleteTower;
        public AudioClip globalButton;
        public AudioClip powerDisabled;
        public AudioClip powerSelect;
        public AudioClip towerDisabled;
        public AudioClip towerSelect;
        public AudioClip windowFlyIn;
        public AudioClip windowFlyOut;
    }

    [Serializable]
    public class MapCupButtonSounds
    {
        public AudioClip cupAppear;
        public AudioClip star1Unlocked;
        public AudioClip star2Unlocked;
        public AudioClip star3Unlocked;
    }

    [Serializable]
    public class EncyclopediaSounds
    {
        public AudioClip iconButton;
        public AudioClip paperIn;
        public AudioClip paperOut;
        public AudioClip tapeIn;
    }

    /// <summary>
    /// Money given for each star condition met at the end of a level.
    /// </summary>
    [Serializable]
    public class MoneyRewards
    {
        public int starBalloonBonus;
        public int starTablesBonus;
        public int starWorkersBonus;
    }

    [Serializable]
    public class MapAnimationTimes
    {
        public float common;
    }

    /// <summary>
    /// Wave prefabs that WaveManager adds to every level around the level's own waves.
    /// </summary>
    [Serializable]
    public class CommonWaves
    {
        public GameObject startLevel;
        public GameObject levelProgress;
        public GameObject hipsterInvasion;
        public GameObject killAll;
        public GameObject congratulations;
        public GameObject tapToContinue;
        public GameObject showPrize;
        public GameObject reward;
        public GameObject final;
        public GameObject setTriggers;
        public GameObject showLoading;
        public GameObject loadLevel;
        public GameObject loadOutro;
    }

    public GameObject fadeInPrefab;
    public GameObject fadeOutPrefab;
    public GameObject looseLabel;
    public AudioMixer masterMixer;

    /// <summary>
    /// Six coin prefabs; spawnCashChances holds five rising thresholds (0..100) for the cash tiers.
    /// </summary>
    public GameObject[] cashPrefabs;
    public float[] spawnCashChances;

    public float initialCoffeSpawnerCooldown;
    public float respawnTowerDelay;

    public Material tapeLockMaterial;
    public Color tapeLockColor;

    public GUISounds gUISounds = new GUISounds();
    public MapCupButtonSounds mapCupButtonSounds = new MapCupButtonSounds();
    public EncyclopediaSounds encyclopediaSounds = new EncyclopediaSounds();
    public MoneyRewards moneyRewards = new MoneyRewards();
    public MapAnimationTimes mapAnimationTimes = new MapAnimationTimes();
    public CommonWaves commonWaves = new CommonWaves();
}
