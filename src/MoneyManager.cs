/*
 * Declares a MoneyManager singleton type with no members of its own.
 */
using UnityEngine;

public class MoneyManager : Singleton<MoneyManager>
{
}
