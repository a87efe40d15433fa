/*
 * Closes the encyclopedia: it slides the paper out and clears the avatar, slides the panel out and
 * destroys it, toggles the pause back, and replays the HUD parts and tower slots that
 * EncyclopediaButton recorded in the EncyclopediaGroup. The group itself is destroyed only when
 * the restore sequence completes, which also unlocks the selectors and the raycaster.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class EncyclopediaResumeButton : MonoBehaviour, IPointerDownHandler 
{
	/// <summary>
	/// Static, so it is shared by every instance and read without a reference; it is false from
	/// Start until a close.
	/// </summary>
	public static bool encyclopediaClosed;

	public GameObject encTV;
	void Start()
	{
        encyclopediaClosed = false;
	}



	public void OnPointerDown(PointerEventData eventData)
	{
		Close();
	}

	void Close()
	{
		GetComponent<AudioSource>().Play();
		EncyclopediaGroup eg = GetComponentInParent<EncyclopediaGroup>();
		if(eg.tableObject != null)
			eg.tableObject.SetActive(true);
		eg.originalTV.SetActive(true);
		eg.ChangeTape (null, null);
		encTV = GameObject.Find ("Encyclopedia_Avatar");
		if (encTV != null)
		{
			encTV.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
		}
		GetComponent<ButtonAudio>().PlaySoundObject();
		Tween t1 = Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(false, Tags.UI_Tween_Enc.ToString());

		t1.OnComplete (() =>
		               {
							GameObject gameobject = Helpers.FindGameObjectWithTag(Tags.UI_Tween_Enc);
							Destroy(gameobject);
		               });

		// Pairs with the TogglePause made when the encyclopedia opened.
		Singleton<GameLogic>.Instance.pauseManager.TogglePause ();
        encyclopediaClosed = true;


		Sequence s = DOTween.Sequence();

		// Join makes all recorded parts slide in together; the selection screen also gets
		// OnTweenCompleted when its own tween ends.
		foreach(Tags t in eg.activateGUIParts)
		{
			Tween tw = Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, t);

			s.Join(tw);

			if(t == Tags.UI_Tween_SS)
			{
				tw.OnComplete(() =>
				              {
								GameObject go = Helpers.FindGameObjectWithTag(Tags.UI_Tween_SS);
								go.GetComponentInChildren<SelectionScreen>().OnTweenCompleted();
				});
			}
		}

		// Slot callbacks are appended, so they run after the joined tweens; the foreach variable
		// is a fresh copy on each pass, so each callback uses its own slot index.
		foreach(int i in eg.activateTowerSlots)
		{
			s.AppendCallback(()=>
			                 {
								Singleton<GameLogic>.Instance.cameraManager.ActivateGUIPart(true, Tags.UI_Tween_Towers, i);
			});
		}

		GameObject avatarCamera = GameObject.Find ("AvatarCamera");
		if(avatarCamera != null)
		{
			Singleton<GameLogic>.Instance.cameraManager.EnableAvatarCamera(false);
			if(avatarCamera.transform.childCount > 0)
			{
				Destroy(avatarCamera.transform.GetChild(0).transform.gameObject);
			}
		}
        if (Singleton<GameLogic>.Instance.cameraManager.selectionScreenActivated)
        {
            GameObject.Find("Canvas_Black_Screen").GetComponent<Image>().enabled = true;
        }
        else
        {
            GameObject.Find("Canvas_Black_Screen").GetComponent<CanvasBlackScreen>().FadeOut();
        }
		s.OnComplete(() => 
		{
			Singleton<GameLogic>.Instance.cameraManager.LockSelectors(false);
			eg.UnlockRaycaster();
			Destroy(eg.gameObject);
			});
	}

}
