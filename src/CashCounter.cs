/*
 * Shows the money amount as text that counts smoothly toward the manager's value instead of
 * jumping. Each level start snaps the display to the current money. After that, every frame
 * SmoothDamp eases the shown number toward the money, truncated to an integer.
 */
using UnityEngine;

public class CashCounter : MonoBehaviour {

	private UnityEngine.UI.Text text;
	private float displayedValue;
	private float velocity;
	private float smoothTime = 0.1f;

	void Start () {
		Singleton<GameLogic>.Instance.onLevelStartedEvent += OnStartLevel;
	}

	void OnStartLevel()
	{
		text = GetComponent<UnityEngine.UI.Text>();
		displayedValue = (int)Singleton<GameLogic>.Instance.moneyManager.money;
		if (text != null)
		{
			text.text = Mathf.RoundToInt(displayedValue).ToString ();
		}
	}

	void Update () {
		// The counter stops once the rounded display equals the truncated money, so a fractional
		// part of the money never keeps it moving.
		if (Mathf.RoundToInt(displayedValue) - (int)Singleton<GameLogic>.Instance.moneyManager.money == 0)
		{
			return;
		}
		float sign = (int)Singleton<GameLogic>.Instance.moneyManager.money - displayedValue;
		sign /= Mathf.Abs(sign);
		displayedValue = Mathf.SmoothDamp (displayedValue, (int)Singleton<GameLogic>.Instance.moneyManager.money, ref velocity, smoothTime);
		if (text != null)
		{
			text.text = Mathf.RoundToInt(displayedValue).ToString ();
		}
	}

	void OnDestroy()
	{
		if (Singleton<GameLogic>.Instance != null)
		{
			Singleton<GameLogic>.Instance.onLevelStartedEvent -= OnStartLevel;
		}
	}
}
