/*
 * Runs a scripted dialogue whose stages are the children of stages, in order. ActivateStage
 * applies one stage, increments stageIndex and decides how the next stage begins. It can begin at
 * once, on touch through ActivateStageUsingTouch, after a countdown in Update, or when
 * DialogueCharacterEvents calls ActivateNextStage. Past the last stage, onDialogFinished is
 * raised.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DialogueManager: MonoBehaviour
{
	[HideInInspector]
	public int stageIndex;
	private float duration;
	private bool isWaiting;
	private bool waitingForInput;
	
	private GameObject cam;
	private GameObject currentCharacter;
	private GameObject currentBubble;
	
	[HideInInspector]
	public GameObject bubbles;

	private AudioSource audioSource;
	private AudioClip currentAudioClip;

    public GameObject stages;

	/// <summary>
	/// Characters in spawn order. stage.characterIndex indexes this list, so Create and CreateTower
	/// stages must come before any stage that uses those characters.
	/// </summary>
	private List<GameObject> spawnedCharacters = new List<GameObject>();
	private List<GameObject> assignedBubbles = new List<GameObject>();

	public delegate void FinishedDialogueHandler();
	public FinishedDialogueHandler onDialogFinished;

	public bool developerMode = false;
    public bool cameraAnimation = false;

	void Awake()
	{
		stageIndex = 0;
		waitingForInput = false;
		isWaiting = false;
		cam = GameObject.Find("Main Camera");
		audioSource = GetComponent<AudioSource>();
	}

	private void OnTowerSpawned(TowerStats ts) 
	{
		spawnedCharacters.Add(ts.gameObject);
		// Unsubscribes after the first spawn, so only one tower per CreateTower stage is recorded.
		Singleton<GameLogic>.Instance.towerManager.towerSpawnEvent -= OnTowerSpawned;
	}

	public void ActivateStage(int currentStageIndex)
	{
		// If all the stages completed
		if(currentStageIndex > stages.transform.childCount - 1)
		{
			if (onDialogFinished != null)
			{
				onDialogFinished();
			}
			return;
		}

		DialogueStage stage = stages.transform.GetChild(currentStageIndex).GetComponent<DialogueStage>();
	    // A newZ of 0 leaves the character's depth unchanged.
	    if (stage.newZ != 0)
	    {
	        Vector3 newPos = spawnedCharacters[stage.characterIndex].transform.position;
	        newPos.z = stage.newZ;
            spawnedCharacters[stage.characterIndex].transform.position = newPos;
	    }

	    if (cameraAnimation)
	    {
	        if (stage.cameraPosition != null)
	        {
	            cam.transform.DOMove(stage.cameraPosition.position, stage.cameraDuration);
	        }

	        if (stage.cameraSize != 0)
	        {
	            Camera.main.DOOrthoSize(stage.cameraSize, stage.cameraDuration);
	        }
	    }
	    
		switch(stage.stageType)
		{
		case StageType.Create:
			var spawnedCharacter = Instantiate(stage.characterPrefab,stage.position.position,Quaternion.identity);
			spawnedCharacters.Add(spawnedCharacter);
			break;
		case StageType.CreateTower:			
			Singleton<GameLogic>.Instance.towerManager.towerSpawnEvent += OnTowerSpawned;
			Instantiate(stage.characterPrefab, stage.position.position, Quaternion.identity);
			break;
		case StageType.Move:
			currentCharacter = spawnedCharacters[stage.characterIndex];
			currentCharacter.GetComponentInChildren<Animator>().ResetTrigger("Idle");
			if(stage.Flip)
			{
				Vector3 currentScale = currentCharacter.transform.localScale;
				currentScale.x *= -1;
				currentCharacter.transform.localScale = currentScale;
			}
			currentCharacter.GetComponentInChildren<Animator>().SetTrigger(stage.triggerName);
			DialogueCharacterEvents characterEvents = currentCharacter.GetComponentInChildren<DialogueCharacterEvents>();
			characterEvents.moveDestination = stage.position.position;
			if(stage.advanceType == StageAdvanceType.TweenBased)
			{
				characterEvents.activateNextStage = true;
			}
			// developerMode shortens walks to 0.1 seconds.
			characterEvents.moveDuration = developerMode ? 0.1f : stage.duration;
			break;
		case StageType.Talk:
			currentCharacter = spawnedCharacters[stage.characterIndex];		
			if(stage.triggerName != string.Empty)
			{
				currentCharacter.GetComponentInChildren<Animator>().ResetTrigger("Idle");
				currentCharacter.GetComponentInChildren<Animator>().SetTrigger(stage.triggerName);
			}
			break;
		case StageType.PlaySound:
			currentAudioClip = stage.sound;
			// For sound stages, duration is the delay before PlaySound, which is invoked by name.
			Invoke("PlaySound", stage.duration);
			break;
		}
		
		if(stage.stageActions != null)
		{
			stage.stageActions.Invoke();
		}

		// stageIndex now points at the next stage, so touches, the timer and ActivateNextStage all
		// resume from there. Immediate stages recurse straight into it.
		stageIndex++;
		switch(stage.advanceType)
		{
		case StageAdvanceType.Immediate:
			ActivateStage(stageIndex);
			break;
		case StageAdvanceType.TouchInput:
            waitingForInput = true;
			break;
		case StageAdvanceType.Duration:
			duration = stage.duration;
			isWaiting = true;
			break;
		// Waits for DialogueCharacterEvents to call ActivateNextStage after the move.
		case StageAdvanceType.TweenBased:
			break;
		}
	}
	
	public void ActivateNextStage()
	{
		ActivateStage(stageIndex);
	}
	
	public void ActivateStageUsingTouch()
	{
		// Touches outside a TouchInput wait are ignored. Otherwise the speaker's audio stops and
		// it returns to Idle before the next stage.
		if(waitingForInput)
		{
			waitingForInput = false;
			currentCharacter.GetComponentInChildren<AudioSource>().Stop();
			currentCharacter.GetComponentInChildren<Animator>().SetTrigger("Idle");
			if (currentBubble != null)
			{
				currentBubble.SetActive(false);
			}
			ActivateStage(stageIndex);
		}
	}
	
    public void PlaySound()
    {
	    audioSource.PlayOneShot(currentAudioClip);
	}
	
	private void Update()
	{
		if(isWaiting)
		{
			// Counts down a Duration stage, so a duration of 2 advances after about two seconds of
			// frames.
			if(duration > 0)
			{
				duration -= Time.deltaTime;
			}
			else
			{
				isWaiting = false;
				ActivateStage(stageIndex);
			}
		}
	}
}
