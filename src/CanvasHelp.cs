/*
 * Shows a localized help message for a fixed time. Each shortcut method passes its configured
 * token to SetText, which activates the object, looks up the text through GameLogic's text
 * manager, writes it to the first child Text and starts a timer that hides the object after
 * duration seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasHelp : MonoBehaviour {

    public string towerLackCoffee;
    public string towerLackTime;
    public string bonusAttackLackMoney;
    public string powerLackMoney;
    public string powerLackTime;
    public float duration;

    static CanvasHelp _instance;

    /// <summary>
    /// Awake caches the instance before the object hides itself, because FindObjectOfType skips
    /// inactive objects and a later lookup here would not find it.
    /// </summary>
    public static CanvasHelp Instance {
        get {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<CanvasHelp>();
            }
            return _instance;
        }
    }

	void Awake () {
        CanvasHelp tmp = FindObjectOfType<CanvasHelp>();
        if (tmp != null)
        {
            _instance = tmp.GetComponent<CanvasHelp>();
        }
        _instance = tmp.GetComponent<CanvasHelp>();
        gameObject.SetActive(false);
	}

    public void SetText(string token) {
        gameObject.SetActive(true);
        string text = Singleton<GameLogic>.Instance.textManager.GetString(token);
        GetComponentInChildren<Text>().text = text;
        // Runs on this object, so the hide timer can start only after it is activated above. An
        // earlier message's timer is stopped so it does not cut this one short.
        StopAllCoroutines();
        StartCoroutine(HideRoutine());
    }

    public void TowerLackCoffee() {
        SetText(towerLackCoffee);
    }

    public void TowerLackTime() {
        SetText(towerLackTime);
    }

    public void BonusAttackLackMoney() {
        SetText(bonusAttackLackMoney);
    }

    public void PowerLackMoney() {
        SetText(powerLackMoney);
    }

    public void PowerLackTime() {
        SetText(powerLackTime);
    }

    /// <summary>
    /// Deactivating the object also ends this coroutine, since Unity stops coroutines on an
    /// inactive object.
    /// </summary>
    IEnumerator HideRoutine() {
        yield return new WaitForSeconds(duration);
        gameObject.SetActive(false);
    }
}
