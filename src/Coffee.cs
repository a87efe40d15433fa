/*
 * A collectable coffee that heads for the object named Coffee_Destination, found once and then
 * cached. It adds its worth to the coffee manager when collected.
 */
using UnityEngine;

public class Coffee : Collectable, ICoffee
{

    public override Transform TargetCounter
    {
        get
        {
            if (targetCounter == null)
            {
                targetCounter = GameObject.Find("Coffee_Destination").transform;
            }
            return targetCounter;
        }
    }

    public override void IncreaseResource()
    {
        Singleton<GameLogic>.Instance.coffeManager.Add(this);
    }
}
