using UnityEngine;

/// <summary>
/// Something that is set going at a target: a power-up or a projectile.
/// </summary>
public abstract class Engageable : Pausable, IEngageable
{
    public abstract bool Engage(GameObject goTarget, Vector3 targetPosition);
}
