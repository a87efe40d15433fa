/*
 * Removes a target tagged Tower, frees its tile's TileTaken flag and spawns s. Any other target
 * fails. In both cases the powerup destroys itself and reports the outcome.
 */
using UnityEngine;

public class PowerupDelete : Powerup {

    public GameObject s;

    public override bool Engage(GameObject go, Vector3 targetPos) {

        base.Engage(go, targetPos);

        bool succeeded = false;

        if (target.tag == "Tower") {
            target.GetComponent<TowerTile>().currentTile.GetComponent<TileTaken>().isTaken = false;
            Destroy(target);

           Instantiate(s);
            
            succeeded = true;
        }

        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup(this);
        RaiseEngagedEvent(succeeded);

        return succeeded;
    }
}
