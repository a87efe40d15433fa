/*
 * Switches the encyclopedia to this button's tape when pressed and ignores a press on the tape
 * already shown; sound and switch happen only while the button is interactable, and the button is
 * left non-interactable either way.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class EncyclopediaChangeTapeButton : MonoBehaviour, IPointerDownHandler {

	public GameObject tape;

	public void OnPointerDown (PointerEventData eventData)
	{
		EncyclopediaGroup eg = gameObject.transform.parent.parent.GetComponent<EncyclopediaGroup> ();

		if (eg.CurrentTape == tape)
		{
			return;
		}
		if (GetComponent<Button>().interactable)
		{
			GetComponent<AudioSource>().PlayOneShot(Singleton<GameLogic>.Instance.GlobalDescriptor.gUISounds.globalButton);
			eg.ChangeTape (tape,gameObject.transform.GetChild(0).gameObject);

		}
		GetComponent<Button> ().interactable = false;
	}
}
