using UnityEngine;

/// <summary>
/// A spawn point under "Spawners"; enemies of a wave appear at its position.
/// </summary>
public class EnemySpawnerField : MonoBehaviour
{
    public Vector3 SpawnPosition
    {
        get { return transform.position; }
    }
}
