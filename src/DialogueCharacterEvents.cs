/*
 * Receives animation events for a dialogue character. DialogueManager fills the move fields, Move
 * tweens the parent there, and ReachedDestination is set when the tween ends. ActivateNextStage
 * advances the dialogue only when the manager flagged a tween-based stage, and the remaining
 * methods play sounds.
 */
using DG.Tweening;
using UnityEngine;

public class DialogueCharacterEvents: MonoBehaviour
{
	[HideInInspector]
	public Vector3 moveDestination;

	[HideInInspector]
	public float moveDuration;

	[HideInInspector]
	public Animator anim;

	[HideInInspector]
	public DialogueManager dm;

	[HideInInspector]
	public bool activateNextStage;

	[HideInInspector]
	public AudioSource asource;

	void Start()
	{
		anim = GetComponent<Animator>();
		asource = GetComponent<AudioSource>();

		GameObject dms = GameObject.Find("DialogueManager");

		if(dms != null)
		{
			dm = dms.GetComponent<DialogueManager>();
		}
		else
		{
			activateNextStage = false;
		}
	}
	
	public void Move()
	{
		transform.parent.DOMove(moveDestination,moveDuration).SetEase(Ease.Linear).OnComplete(EndMove);
	}
	
	public void EndMove()
	{
		anim.SetBool("ReachedDestination", true);
	}
	
	public void ActivateNextStage()
	{
		anim.SetBool("ReachedDestination", false);
		// The flag is cleared before advancing, so a repeated event cannot skip a stage.
		if(activateNextStage)
		{
			activateNextStage = false;
			dm.ActivateNextStage();
		}
	}

	public void PlaySound(AudioClip sound)
	{
		if (asource != null)
		{
			asource.PlayOneShot(sound);
		}
	}
	public void QQ(AudioClip sound)
	{
		if(asource != null)
		{
			asource.PlayOneShot(sound);
		}
	}

	public void PlaySoundObject(GameObject s)
	{
		Instantiate(s);
	}
}
