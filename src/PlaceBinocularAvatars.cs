/*
 * Puts binocular avatars into random child slots. Child transforms are shuffled into a stack, and
 * for each binoculars entry of the current level, `amount` copies of that enemy type's binocular
 * avatar are created, each under its own popped slot. An ARAvatarRotate on the same object, if
 * there is one, is then told to rotate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaceBinocularAvatars : MonoBehaviour
{
    void Start()
    {
        Stack<Transform> ts=null;

        {
            List<Transform> s = new List<Transform>(this.transform.childCount);
            for (int i = 0; i < this.transform.childCount; i++)
                s.Add(this.transform.GetChild(i));
            Helpers.reshuffle(s);
            // The stack pops the shuffled list from its end; each slot is used at most once.
            ts = new Stack<Transform>(s);
        }

        foreach (BinocularEntry binv in Singleton<GameLogic>.Instance.CurrentLevelDescriptor.binocularsTypes)
        {
            for (int i = 0; i < binv.amount; i++)
            {
                GameObject enemyPrefab = Singleton<GameLogic>.Instance.CurrentEnemyDescriptorDatabase[(int)binv.enemyType];
                EnemyEncyclopediaDescriptor enc = enemyPrefab.GetComponent<EnemyEncyclopediaDescriptor>();
                GameObject ins = GameObject.Instantiate(enc.binocularAvatar);
                // The total of all amounts must not exceed the child count, because Pop on an
                // empty stack throws; for example, 5 slots with amounts 2 and 2 leave one slot
                // empty.
                Transform tt = ts.Pop();
                ins.transform.SetParent(tt,false);
            }
            
        }

        if (GetComponent<ARAvatarRotate>() != null)
        {
            GetComponent<ARAvatarRotate>().Rot();
        }
    }

}
