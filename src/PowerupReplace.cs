/*
 * Replaces the engaged object with a random prefab from replacePrefabs at the same position; with
 * an empty array, the object is only destroyed.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class PowerupReplace : Powerup {

	public GameObject[] replacePrefabs;

	public override bool Engage (GameObject go, Vector3 targetPosition) {
        base.Engage (go, targetPosition);
        
        Vector3 pos = go.transform.position;
        Destroy(go);

        if (replacePrefabs.Length > 0) {
            // The integer Range excludes its upper bound, so a length of 3 gives an index from 0
            // to 2.
            int rnd = UnityEngine.Random.Range(0, replacePrefabs.Length);
            GameObject goInstance = Instantiate(replacePrefabs[rnd]);
            goInstance.transform.position = pos;
        }

        RaiseEngagedEvent (true);
        return true;
	}

}
