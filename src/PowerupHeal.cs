/*
 * Heals a tower by restoring its health, deactivating its wounds and attaching healPrefab as a
 * child effect. Targets not tagged Tower fail. Either way, the powerup destroys itself and reports
 * the result.
 */
using UnityEngine;

public class PowerupHeal : Powerup {
    public GameObject healPrefab;

    public override bool Engage(GameObject go, Vector3 targetPos) {
        base.Engage(go, targetPos);

        bool succeeded = false;

        if (go.tag == Tags.Tower.ToString()) {
            go.GetComponent<TowerHealth>().RestoreHealth();
            go.GetComponentInChildren<TowerWounds>().DeactivateWounds();
            GameObject heal = GameObject.Instantiate(healPrefab);
            heal.transform.SetParent(go.transform, false);
            succeeded = true;
        }

        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup(this);

        RaiseEngagedEvent(succeeded);

        return succeeded;
    }
}
