/*
 * Holds an array of enemy prefabs; the indexer returns the prefab at a position.
 */
using UnityEngine;

[System.Serializable]
public class EnemyDatabaseList {
	public GameObject[] database;
}
public class EnemyDatabase : MonoBehaviour {
    public EnemyDatabaseList database;

	public GameObject this [int i] {
		get {
			return database.database[i];
		}
	}
}
