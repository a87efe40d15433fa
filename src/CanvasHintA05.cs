/*
 * Loops a hint animation while the object is enabled. After a 0.1 s delay it moves the destination
 * marker onto the tile object. It then repeats a fade-in, a slide to the marker and a fade-out,
 * snapping back to the start position between passes. Each pass builds a new sequence that ends by
 * calling the handler again, so disabling must both kill the current sequence and swap in an empty
 * handler.
 */
using UnityEngine;
using System;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;
using UnityEngine.UI;

public class CanvasHintA05 : MonoBehaviour {

	Action hintHandler;
	Image image;
	GameObject dest;
	Vector2 start;
	Sequence running;

	void OnEnable() {
		image = GetComponent<Image>();
		GameObject dest = GameObject.Find ("A05_hint_dest");
		start = transform.GetComponent <RectTransform>().anchoredPosition;
		Sequence s = running = DOTween.Sequence ();
		s.AppendInterval (0.1f);
		s.AppendCallback (() => {
			dest.transform.position = GameObject.Find("Tile6_EXP_1").transform.position;
			hintHandler = () => {
				Sequence q = running = DOTween.Sequence ();
				q.AppendCallback (() => {
					image.DOFade (1f, 0.5f);
				});
				q.AppendInterval (0.5f);
				q.AppendCallback (() => {
					transform.GetComponent<RectTransform>().DOAnchorPos(dest.GetComponent<RectTransform>().anchoredPosition, 1.0f, false);
				});
				// Each interval matches the length of the tween started just before it, so one
				// full pass lasts 0.5 + 1 + 0.5 = 2 s.
				q.AppendInterval (1.0f);
				q.AppendCallback (() => {
					image.DOFade (0f, 0.5f);
				});
				q.AppendInterval (0.5f);
				q.AppendCallback (() => {
					transform.GetComponent <RectTransform>().anchoredPosition = start;
					StartAnimation ();
				});
			};
			StartAnimation ();
		});
	}

	void StartAnimation() {
		hintHandler ();
	}

	static Action abl;

	/// <summary>
	/// Killing the running setup or loop pass stops the loop; OnEnable starts it anew.
	/// </summary>
	void OnDisable()
	{
		hintHandler = () => { };
		running.Kill();
	}
}
