/*
 * Attaches a rag to the target and spawns a splash at its position when the duration starts, then
 * returns the power-up to powerupManager when it ends.
 */
using UnityEngine;

public class PowerupRag : PowerupWithDuration {
    public GameObject ragPrefab;
    public GameObject splashProjectile;

    protected override void OnStart () {
        var inst = Instantiate(ragPrefab);
        // Passing false keeps the prefab's local offset, so the rag sits relative to the target.
        inst.transform.SetParent(target.transform, false);
        
        var inst2 = Instantiate(splashProjectile);
        inst2.transform.position = target.transform.position;
    }

    protected override void OnStop () {
        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup(this);
    }
}
