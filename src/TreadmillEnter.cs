/*
 * Forwards an enemy entering this trigger to the RunningTrack on the parent object. Colliders
 * without EnemyStats are ignored. So are enemies whose move modifier shows a skater ride, fall or
 * trick.
 */
using UnityEngine;

public class TreadmillEnter : MonoBehaviour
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
        runTrack.OnTreadmillEnter(col);
    }

}
