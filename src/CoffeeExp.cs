/*
 * Like Coffee, it targets the cached Coffee_Destination object and adds itself to the coffee
 * manager when collected.
 */
using UnityEngine;

public class CoffeeExp : Collectable, ICoffee {

	public override Transform TargetCounter {
	      get {
		      if (targetCounter == null)
		      {
			      targetCounter = GameObject.Find("Coffee_Destination").transform;
		      }
		      return targetCounter;
	      }
      }
      
      public override void IncreaseResource() {
      	Singleton<GameLogic>.Instance.coffeManager.Add(this);
      }
}
