/*
 * Holds tower prefabs in a serializable list so they can be set in the Unity inspector, and
 * returns them by index through the indexer. An index out of range throws.
 */
using UnityEngine;
using System;


[Serializable]
public class TowerDatabaseList
{
    public GameObject[] database;
}

public class TowerDatabase : MonoBehaviour
{
    public TowerDatabaseList database;

    public GameObject this[int i]
    {
        get
        {
            return database.database[i];
        }
    }
}
