/*
 * Keeps the level's binocularCrabsAmount of randomly chosen child slots and destroys the rest. For
 * example, 6 children with amount 2 pop two slots and keep them, then destroy the other four. An
 * amount larger than the child count makes Pop throw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaceBinocularCrabs : MonoBehaviour
{
    int amount;

    // Use this for initialization
    void Start()
    {
        amount = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.binocularCrabsAmount;

        Stack<Transform> ts = null;

        {
            List<Transform> s = new List<Transform>(this.transform.childCount);
            for (int i = 0; i < this.transform.childCount; i++)
                s.Add(this.transform.GetChild(i));
            Helpers.reshuffle(s);
            ts = new Stack<Transform>(s);
        }

        for (int i = 0; i < amount; i++)
        {
            ts.Pop();
        }
        while(ts.Count>0)
            Destroy(ts.Pop().gameObject);
    }

}
