using System;

/// <summary>
/// The move modifiers on an enemy, one bit per ModifiedState. MultiplyValue is the product of
/// their speed factors: stuns, calls, freezes, falls and the treadmill stop the enemy, cold and
/// wet halve its speed, riding a skateboard and the What's run double it.
/// </summary>
[Serializable]
public class MoveModifier
{
    /// <summary>
    /// States an enemy starts in are set here on the prefab (a Trendsetter starts in BalloonRide).
    /// </summary>
    public ModifiedState modifiers;

    internal EnemyStats stats;

    public float MultiplyValue
    {
        get
        {
            float value = 1f;
            foreach (ModifiedState state in Enum.GetValues(typeof(ModifiedState)))
            {
                if (HasModifier(state))
                    value *= Factor(state);
            }
            return value;
        }
    }

    static float Factor(ModifiedState state)
    {
        switch (state)
        {
            case ModifiedState.Wet:
            case ModifiedState.Cold:
                return 0.5f;
            case ModifiedState.SkaterRide:
            case ModifiedState.WhatRun:
                return 2f;
            case ModifiedState.Ride:
            case ModifiedState.SkaterTrick:
            case ModifiedState.BalloonRide:
                return 1f;
            default:
                return 0f;
        }
    }

    public bool HasModifier(ModifiedState state)
    {
        return (modifiers & state) != 0;
    }

    public void AppendModifier(ModifiedState state)
    {
        modifiers |= state;
        if (stats != null)
            stats.RaiseModifierAppended(state);
    }

    public void RemoveModifier(ModifiedState state)
    {
        modifiers &= ~state;
    }
}
