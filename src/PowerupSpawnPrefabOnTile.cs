/*
 * Spawns prefab on a clicked tile and engages it there, either as a Projectile or, failing that,
 * as a RunningTrack. An optional showPrefab effect appears first. With lockTile set, only a free
 * tile is accepted, and it is marked taken with the spawned instance as its occupant. The power-up
 * always ends after one attempt and reports whether it spawned.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PowerupSpawnPrefabOnTile : Powerup {

    public GameObject prefab;

    public GameObject showPrefab;

    public bool lockTile;

    public override bool Engage(GameObject go, Vector3 targetPos) {
        base.Engage(go, targetPos);

        bool valid = false;
        if (go.tag == Tags.Tile.ToString()) {            
            var tile = go.GetComponent<TileTaken>();
            // Without lockTile, the prefab also spawns on a taken tile, and the tile's state is
            // left alone.
            if (!lockTile || !tile.isTaken) {
                if (showPrefab != null) {
                    var sf = Instantiate(showPrefab);
                    sf.transform.position = go.transform.position;
                }

                GameObject goInstance = Instantiate(prefab);
                goInstance.transform.position = go.transform.position;
                if (lockTile) {
                    tile.isTaken = true;
                    tile.tower = goInstance;
                }

                var pr = goInstance.GetComponent<Projectile>();
                if (pr != null) {
                    pr.Engage(go, go.transform.position);
                } else {
                    var rt = goInstance.GetComponent<RunningTrack>();
                    if (rt != null) {
                        rt.Engage(go, go.transform.position);
                    }
                }

                valid = true;
            }
        }

        // The engaged event and the hand-back to powerupManager run for valid and invalid targets
        // alike.
        RaiseEngagedEvent (valid);
        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup (this);
        return valid;
    }
}
