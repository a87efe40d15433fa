using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows collected coffee against the level's task target and ticks when reached.
/// </summary>
public class CoffeTaskCounter : MonoBehaviour {

	bool taskCompleted;
	public GameObject tick;
	private UnityEngine.UI.Text text;

	void Start () {
		Singleton<GameLogic>.Instance.coffeManager.coffeeAddedEvent += new CoffeeManager.EventHandler(OnCoffeAddedEvent);
		text = GetComponentInChildren<Text>();
		int am = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.taskCoffeAmount;
		int am2 = Singleton<GameLogic>.Instance.coffeManager.GetAddedCoffeAmount();
		text.text = am2.ToString() + "/" + am.ToString();
	}

    void OnCoffeAddedEvent(object caller)
    {
        int am = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.taskCoffeAmount;
        // Once complete, the text stays pinned at target/target even if more coffee arrives.
        if (taskCompleted == true)
        {
            text.text = am.ToString() + "/" + am.ToString();
            return;
        }
        int am2 = Singleton<GameLogic>.Instance.coffeManager.GetAddedCoffeAmount();
        // Uses collected coffee only, so spending does not undo progress.
        if (am2 >= am)
        {
            TaskCompleted();
        }
        text.text = am2.ToString() + "/" + am.ToString();
    }

	void OnDestroy()
	{
		// Guarded because the singleton may be destroyed first during teardown.
		if (Singleton<GameLogic>.Instance != null)
		{
			Singleton<GameLogic>.Instance.coffeManager.coffeeAddedEvent -= new CoffeeManager.EventHandler(OnCoffeAddedEvent);
		}
	}

	void TaskCompleted()
	{
		taskCompleted = true;
		tick.SetActive(true);
	}
}
