/*
 * Flags the sponge gun while the special runs, so its next tower tap is swallowed, and clears the
 * flag when the special stops.
 */
using UnityEngine;

public class TowerSpecialCleaningLady : TowerSpecialDuration
{
    TowerShootSelectableCleaningLady tsscl;

    protected override void OnStart()
    {
        base.OnStart();
        // Looked up again on every start, and OnStop uses the reference found here.
        tsscl = GetComponentInChildren<TowerShootSelectableCleaningLady>();
        tsscl.powerupEngaged = true;
    }

    protected override void OnStop()
    {
        base.OnStop();
        tsscl.powerupEngaged = false;
    }
}
