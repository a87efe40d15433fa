/*
 * Forwards clicks on this canvas to the DialogueManager to advance a touch-gated stage. Without a
 * DialogueManager, the object destroys itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DialogueCanvasInput : MonoBehaviour, IPointerClickHandler
{
	DialogueManager dm;

	void Start ()
	{
		GameObject dms = GameObject.Find("DialogueManager");

		if(dms != null)
		{
			dm = dms.GetComponent<DialogueManager>();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		dm.ActivateStageUsingTouch();
	}
}
