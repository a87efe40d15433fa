/*
 * A money collectable whose target is the scene object named Cash_Destination and whose collection
 * adds its Worth to the money manager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class Bill : Collectable, IMoney
{
    public override Transform TargetCounter
    {
        get
        {
            // Found by name on first access, then cached.
            if (targetCounter == null)
            {

                targetCounter = GameObject.Find("Cash_Destination").transform;
            }

            return targetCounter;
        }
    }

    public override void IncreaseResource()
    {
        Singleton<GameLogic>.Instance.moneyManager.AddMoney(Worth);
    }

    public void CollectMoneyOnEnd()
    {
        UIHandler();
    }
}
