/*
 * On start, finds every object with the configured tag and calls UIHandler on each Collectable
 * under it, collecting them all at once.
 */
using UnityEngine;

public class CollectItems : MonoBehaviour {

    public Tags tag;

    void Start()
    {
        GameObject[] towers = Helpers.FindGameObjectsWithTag(tag);
        foreach (GameObject tower in towers)
        {
            Collectable[] coffees = tower.GetComponentsInChildren<Collectable>();
            foreach (Collectable c in coffees)
            {
                c.UIHandler();
            }
        }
    }
}
