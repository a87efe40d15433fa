/*
 * At start, creates each listed powerup from the current powerup database and engages it on the
 * tile at its row and column. The database is indexed by the integer value of the powerup type.
 */
using UnityEngine;

[System.Serializable]
public class PowerSpawnEntry
{
    public PowerupTypes powerupType;
    public int tileRow;
    public int tileColumn;
}

public class SpawnPower : MonoBehaviour
{
    public PowerSpawnEntry[] spawnPowers;

    private void Start()
    {
        foreach (var spawn in spawnPowers)
        {
            GameObject go = Instantiate(Singleton<GameLogic>.Instance.CurrentPowerupDatabase[(int)spawn.powerupType]);
            var p = go.GetComponent<Powerup>();

            Transform tile = Singleton<GameLogic>.Instance.tileManager.GetTile(spawn.tileRow, spawn.tileColumn);
            p.Engage(tile.gameObject, tile.position);
        }
    }
}
