/*
 * Shows GameLogic's coffee amount in a Text, easing the displayed number toward the current amount
 * with SmoothDamp over about 0.1 seconds and showing it rounded.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Text = UnityEngine.UI.Text;

public class MoneyLabel : MonoBehaviour
{
    Text text;
    float displayedValue;
    float velocity;
    float smoothTime = 0.1f;

    void Start()
    {
        text = GetComponent<Text>();

        displayedValue = Singleton<GameLogic>.Instance.coffeManager.CoffeAmount;
        text.text = Mathf.RoundToInt(displayedValue).ToString();
    }

    void Update()
    {
        // Once the rounded display matches the amount, updates stop and velocity keeps its last
        // value until the amount changes.
        if (Mathf.RoundToInt(displayedValue) - Singleton<GameLogic>.Instance.coffeManager.CoffeAmount == 0)
        {
            return;
        }

        displayedValue = Mathf.SmoothDamp(displayedValue, Singleton<GameLogic>.Instance.coffeManager.CoffeAmount, ref velocity, smoothTime);
        //RoundToIntメソッドは最も近い四捨五入された整数を返す
        text.text = Mathf.RoundToInt(displayedValue).ToString();
    }
}
