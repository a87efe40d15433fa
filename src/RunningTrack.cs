using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Treadmill that a power puts on a tile. An enemy stepping on it walks in place (Treadmill move
/// modifier) until it leaves the track, passes through it, or the track's duration ends; then the
/// track goes and frees the tile it holds.
/// </summary>
public class RunningTrack : Engageable
{
    public float duration;

    float cd;
    bool engaged;
    GameObject tile;
    List<EnemyStats> onTrack = new List<EnemyStats>();

    public override bool Engage(GameObject target, Vector3 position)
    {
        tile = target;
        cd = duration;
        engaged = true;
        return true;
    }

    public void OnTreadmillEnter(Collider2D col)
    {
        EnemyStats stats = col.GetComponent<EnemyStats>();
        stats.moveModifier.AppendModifier(ModifiedState.Treadmill);
        onTrack.Add(stats);
    }

    public void OnTreadmillExit(Collider2D col)
    {
        Release(col.GetComponent<EnemyStats>());
    }

    public void OnTreadmillPassThrough(Collider2D col)
    {
        Release(col.GetComponent<EnemyStats>());
    }

    void Release(EnemyStats stats)
    {
        stats.moveModifier.RemoveModifier(ModifiedState.Treadmill);
        onTrack.Remove(stats);
    }

    void Update()
    {
        if (paused || !engaged)
            return;

        cd -= Time.deltaTime;
        if (cd > 0)
            return;

        foreach (EnemyStats stats in onTrack)
        {
            if (stats != null)
                stats.moveModifier.RemoveModifier(ModifiedState.Treadmill);
        }

        TileTaken tt = tile.GetComponent<TileTaken>();
        if (tt != null && tt.tower == gameObject)
        {
            tt.tower = null;
            tt.isTaken = false;
        }
        Destroy(gameObject);
        engaged = false;
    }
}
