/*
 * Shows queued achievement notifications one at a time, filling an image and a label from each
 * entry and sliding a window with DOTween from sourcePos to destinationPos and back. Callers add
 * entries to listToShow and then call ShowAchievementNotifications, and the list is emptied once
 * the queue has played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class CanvasAchievement : MonoBehaviour {

    public float moveTime;
    public float duration;

    public Vector2 sourcePos;
    public Vector2 destinationPos;

    public RectTransform window;
    public List<CanvasAchievementEntry> listToShow = new List<CanvasAchievementEntry>();
    public Image aImage;
    public Text aText;

    static CanvasAchievement _instance;
    public static CanvasAchievement Instance {
        get {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<CanvasAchievement>();
            }
            return _instance;
        }
    }

    void Awake() {
        CanvasAchievement tmp = FindObjectOfType<CanvasAchievement>();
        if (tmp != null)
        {
            _instance = tmp.GetComponent<CanvasAchievement>();
        }
        _instance = tmp.GetComponent<CanvasAchievement>();
    }

    IEnumerator ShowAchievementsRoutine() {
        // Count is read on every pass, so entries added while the routine runs are shown in the
        // same run.
        for (int i = 0; i < listToShow.Count; i++)
        {
            CanvasAchievementEntry cae = listToShow[i];
            aImage.sprite = cae.achievementImage;
            aText.text = cae.achievementName;
            yield return new WaitForSeconds(0.1f);
            window.DOAnchorPos(destinationPos, moveTime).SetEase(Ease.OutCubic);
            // This wait starts as the slide-in begins, so the window rests in place for about
            // duration when moveTime is 0.35. With duration 2, each entry takes 0.1 + 2.35 + 0.4 =
            // 2.85 seconds.
            yield return new WaitForSeconds(0.35f + duration);
            window.DOAnchorPos(sourcePos, 0.35f).SetEase(Ease.InCubic);
            yield return new WaitForSeconds(0.4f);
        }
        listToShow.Clear();
    }

    public void ShowAchievementNotifications() {
        StartCoroutine(ShowAchievementsRoutine());
    }
}
