/*
 * Abstract contract for anything that can be damaged: a hit event, initial, current and normalized
 * health, damage consumption and a hit reaction.
 */
using UnityEngine;

public abstract class Health : MonoBehaviour
{
    public delegate void HitHandler(object caller);

    public abstract event HitHandler hitEvent;

    public abstract int InitialHealth { get; }
    public abstract int CurrentHealth { get; }
    public abstract float NormalizedHealth { get; }

    public abstract void ConsumeHealth(int damage);
    public abstract void OnHit();
}
