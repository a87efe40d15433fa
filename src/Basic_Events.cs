/*
 * Animation-event handlers for an enemy model. Sounds go through this object's AudioSource.
 * Flashing, the state machine and avatar changes are looked up through the parent chain.
 */
using UnityEngine;

public class Basic_Events : Pausable {
    protected StateMachine sm;
    protected AudioSource asource;

    /// <summary>
    /// Virtual so subclasses can cache more, and Start calls it once.
    /// </summary>
    protected virtual void Init() {
        sm = GetComponentInParent<StateMachine>();
        asource = GetComponent<AudioSource>();
    }

    void Start() {
        Init();
    }

    public void EnableFlashing() {
        GetComponentInParent<Flashing>().enabled = true;
    }

    public void QQ(AudioClip sound) {
        if (asource != null) {
            asource.PlayOneShot(sound);
        }
    }

    public void PlayWithStopPrevious(AudioClip sound) {
        if (asource != null) {
            // Stops what the source is playing and clears its clip before the one-shot, so earlier
            // sounds are cut off.
            asource.Stop();
            asource.clip = null;
            asource.PlayOneShot(sound);
        }
    }

    public void PlaySoundChance(AudioClip sound) {
        if (asource != null) {
            asource.PlayOneShot(sound);
        }
    }

    public void AvatarRandomize() {
        var ea = GetComponentInParent<EnemyAvatar>();
        if (ea != null) {
            ea.RandomizeIndex();
        }
    }
}
