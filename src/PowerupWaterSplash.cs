/*
 * Soaks an enemy for the power-up's duration by attaching a water effect to its torso and adding
 * the Wet move modifier; OnStop removes both and hands the power-up back.
 */
using UnityEngine;

public class PowerupWaterSplash : PowerupWithDuration {
    public GameObject waterPrefab;
    private GameObject goWater;

    protected override void OnStart () {
        goWater = Instantiate(waterPrefab);
        var body = target.GetComponent<EnemyStats>().hipsterBodyParts.torso;
        // Passing false keeps the prefab's local offset relative to the torso.
        goWater.transform.SetParent(body.transform, false);

        var stats = target.GetComponent<EnemyStats>();
        if (stats != null) {
            stats.moveModifier.AppendModifier(ModifiedState.Wet);
        }
    }

    protected override void OnStop () {
        var stats = target.GetComponent<EnemyStats>();
        // The effect is destroyed before the modifier is removed and the power-up is handed back.
        Destroy(goWater);
        if (stats != null) {
            stats.moveModifier.RemoveModifier(ModifiedState.Wet);
        }
        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup(this);
    }
}
