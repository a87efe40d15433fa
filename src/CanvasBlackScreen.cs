/*
 * Fades a UI graphic to half-transparent black, or back to clear, over one second. The isOn flag
 * stops repeated calls from restarting a fade that is already in that direction.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class CanvasBlackScreen : MonoBehaviour {

	bool isOn;
	UnityEngine.UI.MaskableGraphic mg;

	void Start () {
		mg = GetComponent<UnityEngine.UI.MaskableGraphic>();
	}

	public void FadeIn()
	{
		if (isOn == false)
		{
			isOn = true;
			mg.DOColor(Color.black * 0.5f, 1.0f);
		}
	}

	public void FadeOut()
	{
		if (isOn == true)
		{
			isOn = false;
			mg.DOColor(Color.clear, 1.0f);
		}
	}
}
