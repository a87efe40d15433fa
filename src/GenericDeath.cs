using UnityEngine;

/// <summary>
/// Death report of a tower or an enemy: whatever ends the object calls CallDeathEvent, and the
/// listeners of deathEvent get this component as the caller.
/// </summary>
public class GenericDeath : MonoBehaviour
{
    public delegate void DeathHandler(object caller);

    public event DeathHandler deathEvent;

    public void CallDeathEvent()
    {
        if (deathEvent != null)
            deathEvent(this);
    }
}
