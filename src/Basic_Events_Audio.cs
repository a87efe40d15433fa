/*
 * Plays sounds from animation events: passed clips, spawned sound prefabs, and one of three
 * assigned clips chosen from the star manager's balloon and tower flags; it also restores game
 * speed.
 */
using UnityEngine;

public class Basic_Events_Audio : Pausable {
    protected AudioSource asource;
    public AudioClip clip1;
    public AudioClip clip2;
    public AudioClip clip3;
    public bool disabled;

    public void PlaySoundObject(GameObject s) {
        Instantiate(s);
    }

    void Start() {
        asource = GetComponent<AudioSource>();
    }

    public void PlaySound(AudioClip sound) {
        // Only this method checks disabled; the star sounds play regardless.
        if (disabled) {
            return;
        }
        if (asource != null) {
            asource.PlayOneShot(sound);
        }
    }
    public void PlayStarWorkerSound() {
        if (asource != null) {
            // An untouched balloon plays clip1, otherwise clip2.
            if (Singleton<GameLogic>.Instance.starManager.BalloonUntouched) {
                asource.PlayOneShot(clip1);
            } else {
                asource.PlayOneShot(clip2);
            }
        }
    }
    public void PlayStarTableSound() {
        if (asource != null) {
            // Both flags true plays clip1, exactly one true plays clip2, neither plays clip3; for
            // example, an untouched balloon with the tower still standing plays clip2.
            if (Singleton<GameLogic>.Instance.starManager.BalloonUntouched && Singleton<GameLogic>.Instance.starManager.TowerDestroyed) {
                asource.PlayOneShot(clip1);
            } else if (!Singleton<GameLogic>.Instance.starManager.BalloonUntouched && Singleton<GameLogic>.Instance.starManager.TowerDestroyed || Singleton<GameLogic>.Instance.starManager.BalloonUntouched && !Singleton<GameLogic>.Instance.starManager.TowerDestroyed) {
                asource.PlayOneShot(clip2);
            } else {
                asource.PlayOneShot(clip3);
            }
        }
    }

    public void ResetTimeScale() {
        // Needs a PrizeCeoEvents in the scene for this line to succeed.
        FindObjectOfType<PrizeCeoEvents>().audioEnabled = true;
        Time.timeScale = 1f;
    }
}
