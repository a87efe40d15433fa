/*
 * Loads scene X01 when a pointer press on this object is released after more than three seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonTestScene : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private float firstTime = 0f;

	public void OnPointerDown(PointerEventData eventData)
	{
		firstTime = Time.time;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (Time.time - firstTime > 3f)
		{
			Application.LoadLevel("X01");
		}
	}
}
