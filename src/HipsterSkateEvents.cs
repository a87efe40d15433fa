using UnityEngine;

/// <summary>
/// Animation events of the skater model. While this behaviour is enabled the hipster rides its
/// board (EnemyDamage then does a ride trick over a tower instead of fighting it); the end of the
/// fall off the board turns it off, and from then on the hipster walks and fights.
/// </summary>
public class HipsterSkateEvents : MonoBehaviour
{
    EnemyStats stats;

    void Start()
    {
        stats = GetComponentInParent<EnemyStats>();
        stats.moveModifier.AppendModifier(ModifiedState.SkaterRide);
    }

    public void TrickStart()
    {
        stats.moveModifier.AppendModifier(ModifiedState.SkaterTrick);
    }

    public void TrickEnd()
    {
        stats.moveModifier.RemoveModifier(ModifiedState.SkaterTrick);
    }

    public void FallStart()
    {
        stats.moveModifier.RemoveModifier(ModifiedState.SkaterRide);
        stats.moveModifier.AppendModifier(ModifiedState.SkaterFall);
    }

    public void FallEnd()
    {
        stats.moveModifier.RemoveModifier(ModifiedState.SkaterFall);
        enabled = false;
    }
}
