/*
 * Kills the target through EnemyDeath with deathReplacePrefab and destroys itself. It raises the
 * engaged event with base.Engage's result and returns true.
 */
using UnityEngine;

public class PowerupKill : Powerup {
    public GameObject deathReplacePrefab;

    public override bool Engage(GameObject go, Vector3 goPos) {
        bool succeeded = base.Engage(go, goPos);

        EnemyDeath ed = target.GetComponent<EnemyDeath>();
        ed.Kill(true, deathReplacePrefab);

        Destroy(this.gameObject);

        RaiseEngagedEvent(succeeded);

        return true;
    }
}
