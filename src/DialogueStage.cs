/*
 * Carries the settings of one dialogue stage (what to spawn and where, how the stage advances, a
 * camera target, a sound and a list of actions) and offers helpers that act on scene objects.
 * Every helper finds its target by name or type at call time, so the named object has to exist and
 * be active in the loaded scene then; GameObject.Find returns null otherwise and the component
 * access that follows throws. Fades, scaling and moves run as DOTween tweens, so each helper
 * returns at once.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

[Serializable]
public class DialogueStage : MonoBehaviour
{
	public StageType stageType = new StageType();
	public GameObject characterPrefab;

	public Transform position;
	public int characterIndex;

	public bool Flip;

	public string triggerName;

	public StageAdvanceType advanceType = new StageAdvanceType();
	public float duration;

	public float newZ;

	public Transform cameraPosition;
	public float cameraSize;
	public float cameraDuration;

	/// <summary>
	/// Marked Serializable so the parameterless event in stageActions is saved with the component
	/// and can be edited in the inspector.
	/// </summary>
	[Serializable]
	public class StageActions : UnityEvent
	{
	}

	public AudioClip sound;

	public StageActions stageActions;

	public GameObject[] characterPrefabs;

	public void MuteWorkers()
	{
		// GameObject.Find returns the first active match, so with several clones of a worker only
		// one of each gets its first child AudioSource silenced.
		AudioSource junioraudiosource = GameObject.Find ("T_HR_Junior(Clone)").GetComponentInChildren<AudioSource> ();
		junioraudiosource.volume = 0;
		AudioSource senioraudiosource =  GameObject.Find ("T_HR_Senior(Clone)").GetComponentInChildren<AudioSource> ();
		senioraudiosource.volume = 0;
	}


	public void FadeIn()
	{
		GameObject.Find ("Canvas_Black_Screen").GetComponent<Image> ().DOFade (1.0f, 1f);
	}
		
	public void FadeOut()
	{
		GameObject.Find ("Canvas_Black_Screen").GetComponent<Image> ().DOFade (0f, 1f);
	}

	public void MakeBlack()
	{
		GameObject.Find ("Canvas_Black_Screen").GetComponent<Image> ().DOFade (1.0f, 0.01f);
	}

	public void SetCamera(Transform target)
	{
		GameObject.Find ("Main Camera").transform.position = target.position;
	}

	public void DestroyTankers()
	{
		Destroy(GameObject.Find("H__Death1_Run_Tanker(Clone)"));
	}

	public void StartBoss()
	{
		GameObject.Find ("Outro_Jukebox").GetComponent<Animator> ().SetTrigger ("StartOutro");
	}

	public void CreateGameobject(GameObject go)
	{
		Instantiate (go);
	}

	public void PlayClips()
	{
		TowerEvents[] events = FindObjectsOfType<TowerEvents>();
		foreach (TowerEvents e in events)
		{
			Animator a = e.GetComponent<Animator>();
			// Each tower gets its own sequence: IdleMain at once, then after its own random pause
			// the Win clip, so the towers do not switch in unison.
			Sequence s = DOTween.Sequence ();
			s.AppendCallback (() => 
			{
				a.Play ("IdleMain");
			});
			s.AppendInterval (UnityEngine.Random.Range (0,2f));
			s.AppendCallback (() =>
			{
				// Towers of any other type stay on IdleMain.
				if (a.GetComponentInParent<TowerStats>().towerType == TowerTypes.Coffee_Express
					|| a.GetComponentInParent<TowerStats>().towerType == TowerTypes.HR_Junior
					|| a.GetComponentInParent<TowerStats>().towerType == TowerTypes.HR_Senior
					|| a.GetComponentInParent<TowerStats>().towerType == TowerTypes.Guard
					|| a.GetComponentInParent<TowerStats>().towerType == TowerTypes.Cleaning_Lady
					|| a.GetComponentInParent<TowerStats>().towerType == TowerTypes.Logistics_Manager) 
				{
					a.Play ("Win");
				}
			});
		}
	}

	public void LoadMap()
	{
		Sequence s = DOTween.Sequence ();
		// Loading is delayed by one second; the method returns at once and the sequence runs on
		// its own.
		s.AppendInterval (1f);
		s.AppendCallback (() => 
		{
			Application.LoadLevel("_MAP");
		});
			
	}

	public void StartLevel()
	{
		Singleton<GameLogic>.Instance.StartLevel ();
	}

	public void ShrinkOverlay()
	{
		GameObject.Find ("CEO_Overlay").transform.DOScale (1f, 0.5f);
	}

	public void ShrinkOverlayToZero()
	{
		GameObject.Find ("endMask_CEO").transform.DOMoveX (-5f, 0.6f);
	}
}
