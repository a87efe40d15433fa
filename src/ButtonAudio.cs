/*
 * Spawns a copy of the assigned object each time PlaySoundObject is called.
 */
using UnityEngine;

public class ButtonAudio : MonoBehaviour {
    public GameObject s;

	public void PlaySoundObject () {
        Instantiate(s);
    }
}
