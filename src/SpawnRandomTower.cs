/*
 * At start, asks the tower manager to spawn each listed tower type on the tile at its row and
 * column. It then destroys this object, so the spawns happen only once.
 */
using UnityEngine;

[System.Serializable]
public class TowerSpawnEntry
{
    public TowerTypes towerType;
    public int tileRow;
    public int tileColumn;
}

public class SpawnRandomTower : MonoBehaviour
{
    public TowerSpawnEntry[] spawnTowers;

    private void Start()
    {
        foreach (var spawn in spawnTowers)
        {
            Transform tile = Singleton<GameLogic>.Instance.tileManager.GetTile(spawn.tileRow, spawn.tileColumn);
            Singleton<GameLogic>.Instance.towerManager.SpawnTower(spawn.towerType, tile.gameObject);
        }

        // kill self immediately
        Destroy(gameObject);
    }
}
