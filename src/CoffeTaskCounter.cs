/*
 * Shows the coffee collected this level against the level's coffee task, as "added/task", and
 * shows a tick once the task is met. It refreshes on every coffee-added event and unsubscribes
 * when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoffeTaskCounter : MonoBehaviour {

	bool taskCompleted;
	public GameObject tick;
	private UnityEngine.UI.Text text;

	void Start () {
		Singleton<GameLogic>.Instance.coffeManager.coffeeAddedEvent += OnCoffeAddedEvent;
		text = GetComponentInChildren<Text>();
		int taskAmount = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.taskCoffeAmount;
		int addedAmount = Singleton<GameLogic>.Instance.coffeManager.GetAddedCoffeAmount();
		text.text = addedAmount.ToString() + "/" + taskAmount.ToString();
	}

    void OnCoffeAddedEvent(object caller)
    {
        int taskAmount = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.taskCoffeAmount;
        // After completion the text stays at task/task. With a task of 10, going from 8 to 12
        // shows 12/10 and the tick, and the next coffee shows 10/10.
        if (taskCompleted == true)
        {
            text.text = taskAmount.ToString() + "/" + taskAmount.ToString();
            return;
        }
        int addedAmount = Singleton<GameLogic>.Instance.coffeManager.GetAddedCoffeAmount();
        if (addedAmount >= taskAmount)
        {
            TaskCompleted();
        }
        text.text = addedAmount.ToString() + "/" + taskAmount.ToString();
    }

	void OnDestroy()
	{
		if (Singleton<GameLogic>.Instance != null)
		{
			Singleton<GameLogic>.Instance.coffeManager.coffeeAddedEvent -= OnCoffeAddedEvent;
		}
	}

	void TaskCompleted()
	{
		taskCompleted = true;
		tick.SetActive(true);
	}
}
