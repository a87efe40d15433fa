/*
 * Plays per-level music and ambient loops through the mixer in GameLogic's global descriptor, and
 * decides which AudioSource may play a win sound for each tower type. OnInitLevel must run first,
 * because it creates the sources and the win-slot array that the other members use. OnStartLevel
 * then replaces the opening music with the level's start clip.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class LevelAudioManager : MonoBehaviour, ILevelManager {
    AudioSource aSource;
    AudioSource aSourceAmbient;
    public bool playWinSounds;
    AudioSource[] winSources;
    AudioMixer masterMixer;

    public void OnInitLevel(int levelIndex) {
        // The outro scene gets no setup, so its sources and win slots stay unset.
        if(SceneManager.GetActiveScene().name == "_OUTRO") {
            return;
        }

        masterMixer = Singleton<GameLogic>.Instance.GlobalDescriptor.masterMixer;

        // Sources are added only once, so later level inits reuse them instead of stacking
        // components. Each source goes to the first mixer group that matches the name.
        if(aSource == null) {
            aSource = gameObject.AddComponent<AudioSource>();
            aSource.outputAudioMixerGroup = masterMixer.FindMatchingGroups("Music")[0];
        }
        if(aSourceAmbient == null) {
            aSourceAmbient = gameObject.AddComponent<AudioSource>();
            aSourceAmbient.outputAudioMixerGroup = masterMixer.FindMatchingGroups("SFX")[0];
        }

        aSource.playOnAwake = false;
        aSource.clip = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.levelMusicClipInit;
        aSource.volume = 0.07f;
        aSource.loop = true;
        aSource.Play();

        aSourceAmbient.playOnAwake = false;
        aSourceAmbient.clip = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.levelAmbientClipStart;
        aSourceAmbient.volume = 0.5f;
        aSourceAmbient.loop = true;
        aSourceAmbient.Play();

        // There is one slot per TowerTypes name, indexed by casting the enum, so the enum values
        // must run from zero without gaps. The new array drops every earlier claim.
        var towerTypesCount = System.Enum.GetNames(typeof(TowerTypes)).Length;
        winSources = new AudioSource[towerTypesCount];

        playWinSounds = true;
    }

    public bool IsMusicPaused {
        get {
            // Reports paused whenever the music is not playing, including after Stop.
            return !aSource.isPlaying;
        }
    }

    public void PauseMusic() {
        aSource.Pause();
    }

    public void UnpauseMusic() {
        aSource.UnPause();
    }

    public void OnStartLevel() {
        aSource.Stop();
        aSource.clip = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.levelMusicClipStart;
        aSource.Play();
    }

    public bool CanPlayWinSource(AudioSource audioSource, TowerTypes towerType) {
        if(!playWinSounds) {
            return false;
        }

        // The first source to ask claims the slot for its tower type. Example: A asks first and
        // gets true, B then gets false, and A keeps getting true.
        var winSource = winSources[(int) towerType];

        if(winSource == null) {
            winSources[(int)towerType] = audioSource;
            return true;
        } else if(winSource == audioSource) {
            return true;
        }

        return false;
    }
}
