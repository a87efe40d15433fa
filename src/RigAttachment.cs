/*
 * DestroyAttachment plays the child Animation and destroys this object once the clip's length has
 * passed. With no Animation, nothing happens.
 */
using System.Collections;
using UnityEngine;

public class RigAttachment : MonoBehaviour {
	private IEnumerator AnimRoutine(float delay)
	{
		yield return new WaitForSeconds(delay);
		Destroy (gameObject);
	}

	public void DestroyAttachment() {
		Animation anim = GetComponentInChildren <Animation>();
		
		if (anim)
		{
			anim.Play();
			StartCoroutine(AnimRoutine(anim.clip.length));
		}
	}
}
