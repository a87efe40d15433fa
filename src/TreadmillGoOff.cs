/*
 * Forwards an enemy entering this pass-through trigger to RunningTrack.OnTreadmillPassThrough on
 * the parent. Colliders without EnemyStats are ignored, as are enemies in a skater ride, fall or
 * trick.
 */
using UnityEngine;

public class TreadmillGoOff : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        EnemyStats enemy = col.GetComponent<EnemyStats>();
        if (enemy != null)
        {
            if (
                enemy.moveModifier.HasModifier(ModifiedState.SkaterRide) ||
                enemy.moveModifier.HasModifier(ModifiedState.SkaterFall) ||
                enemy.moveModifier.HasModifier(ModifiedState.SkaterTrick)
                )
            {
                return;
            }
        }
        else
        {
            return;
        }

        RunningTrack runTrack = transform.parent.GetComponent<RunningTrack>();
        runTrack.OnTreadmillPassThrough(col);
    }

}
