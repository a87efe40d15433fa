/*
 * Holds the level's coffee stock and counts collected coffee separately from spent coffee.
 * OnInitLevel sets the starting stock and clears the counters. Add is the only path that raises
 * coffeeAddedEvent and counts toward the added total. IncreaseCoffee and TakeCoffe change only the
 * stock, and TakeCoffe also tracks spent coffee.
 */
using UnityEngine;

public class CoffeeManager : MonoBehaviour, ILevelManager {

	private int coffee;
    public delegate void EventHandler(object caller);
    public event EventHandler coffeeAddedEvent;

    private int numAddedCoffees;
    private int addedCoffeeAmount;

    private int takenCoffeeAmount;

    public int CoffeAmount
    {
        get
        {
            return coffee;
        }
    }

    public void OnInitLevel(int level)
    {
        coffee = 50;
        // A negative level value means the upgrades decide: 50 by default, 100 with
        // Upgrade_Coffee_50 and 150 with Upgrade_Coffee_100. The latter wins when both are owned.
        if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.initialCoffeAmount < 0)
        {
            coffee = Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Coffee_50) == true ? 100 : coffee;
            coffee = Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Coffee_100) == true ? 150 : coffee;
        }
        else
        {
            coffee = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.initialCoffeAmount;
        }
        numAddedCoffees = 0;
        addedCoffeeAmount = 0;
        takenCoffeeAmount = 0;
    }

    public void OnStartLevel()
    {

    }

    public void Add(ICoffee c)
    {
        coffee += c.Worth;
        numAddedCoffees++;
        addedCoffeeAmount += c.Worth;
        if (coffeeAddedEvent != null)
        {
            coffeeAddedEvent(this);
        }
    }

    public void IncreaseCoffee(int amount)
    {
        coffee += amount;
    }

    public void TakeCoffe(int amount)
    {
        coffee -= amount;
        takenCoffeeAmount += amount;
    }


    public int GetAddedCoffeAmount()
    {
        return addedCoffeeAmount;
    }

}
