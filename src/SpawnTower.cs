/*
 * Counts down delay seconds of unpaused time, then spawns one tower of towerType on the given tile
 * and destroys itself.
 */
using UnityEngine;

public class SpawnTower : Pausable
{
    public float delay;
    public int tileRow;
    public int tileColumn;
    public TowerTypes towerType;

    public float cd;

    private void Start()
    {
        cd = delay;
    }

    private void Update()
    {
        if (paused)
            return;

        // Pausing freezes the countdown. A delay of zero or less spawns on the first unpaused
        // Update.
        if (cd > 0.0f)
        {
            cd -= Time.deltaTime;
        }
        else
        {
            Transform tile = Singleton<GameLogic>.Instance.tileManager.GetTile(tileRow, tileColumn);
            Singleton<GameLogic>.Instance.towerManager.SpawnTower(towerType, tile.gameObject);

            Destroy(gameObject);
        }
    }
}
