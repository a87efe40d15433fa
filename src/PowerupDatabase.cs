/*
 * Indexes the serialized powerup prefab array by integer position.
 */
using UnityEngine;

public class PowerupDatabase : MonoBehaviour {
    public PowerupDatabaseList database;

    public GameObject this[int i] {
        get {
            return database.database[i];
        }
    }
}
