/*
 * Plays one of three clips, each with equal chance, as soon as the object starts.
 */
using UnityEngine;

public class CoffeeAudio : Pausable {

	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;

	void Start () {
	   AudioSource audio = GetComponent<AudioSource>();
	   // The int overload excludes the upper bound, so random is 0, 1 or 2.
	   int random = Random.Range(0,3);
	   if (random == 0)
	   {
		   audio.clip = clip1;
	   }
	   else if (random == 1)
	   {
		   audio.clip = clip2;
	   }
	   else if (random == 2)
	   {
		   audio.clip = clip3;
	   }
       audio.Play();
	}
	
	
}
