/*
 * Spawns a loading-screen overlay under the tagged canvas, starts its fade in or out, and when the
 * fade ends invokes whatever handlers are on fadeCompletedEvent at that moment. The closure reads
 * the field only when the sequence finishes, so handlers added after Instantiate but before Start
 * runs are called. Start ends by destroying this launcher object, so it is a one-shot: all setup
 * happens in that single frame.
 */
using UnityEngine;
using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;

public class LoadingScreen: MonoBehaviour
{
    public delegate void EventHandler();
    public enum FadeType {In, Out}
    /// <summary>
    /// Read when the fade sequence completes, not when Start runs, so the audio-disabling handlers
    /// added later in Start are included.
    /// </summary>
    public EventHandler fadeCompletedEvent;
    public FadeType fadeType;
    public GameObject loadingScreenPrefab;

    void Start()
    {
        GameObject go = GameObject.Instantiate(loadingScreenPrefab);
        GameObject canvas = Helpers.FindGameObjectWithTag(Tags.Canvas);
        go.transform.SetParent(canvas.transform, false);

        LoadingScreenHandler lsHandler = go.GetComponent<LoadingScreenHandler>();
        DG.Tweening.Sequence sequenceLS = null;
        switch (fadeType)
        {
            case FadeType.In:
                sequenceLS = lsHandler.FadeIn();
                break;
            case FadeType.Out:
                sequenceLS = lsHandler.FadeOut();
                break;
        }
        sequenceLS.AppendCallback(
            () => {
                    if (fadeCompletedEvent != null)
                        fadeCompletedEvent();
                }
            );
        //deactivate the sound to prevent them from playing after the animation is up.
            GameObject goCeo = GameObject.Find("PRIZE_T_Ceo_02");
			// Each Find returns null when that prize object is absent from the scene; only the
			// objects found get a handler, and the handlers run after the fade, not now.
			GameObject goStar1 = GameObject.Find ("PRIZE_02_star_baloon");
			GameObject goStar2 = GameObject.Find ("PRIZE_03_star_worker");
			GameObject goStar3 = GameObject.Find ("PRIZE_04_star_table");
			if (goCeo != null)
                fadeCompletedEvent += delegate() {goCeo.GetComponent<PrizeCeoEvents>().audioEnabled = false;};
			if (goStar1 != null)
				fadeCompletedEvent += delegate() {goStar1.GetComponent<Basic_Events_Audio>().disabled = true;};
			if (goStar2 != null)
				fadeCompletedEvent += delegate() {goStar2.GetComponent<Basic_Events_Audio>().disabled = true;};
			if (goStar3 != null)
				fadeCompletedEvent += delegate() {goStar3.GetComponent<Basic_Events_Audio>().disabled = true;};
        // Removes only this launcher; the instantiated overlay is a separate object and its tween
        // keeps running.
        Destroy(gameObject);
    }
}
