/*
 * A serializable holder for the prefab array that PowerupDatabase indexes.
 */
using UnityEngine;

[System.Serializable]
public class PowerupDatabaseList {
    public GameObject[] database;
}
