/*
 * Opens the credits window through the parent TitleCanvasManager.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour
{
	public void CreditsButtonShow()
	{
        GetComponentInParent<TitleCanvasManager>().CreateCreditsWindow();

	}
}
