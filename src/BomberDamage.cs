/*
 * An enemy that kills itself when it hits an object tagged with its target tag; HandleHit returns
 * false in every case.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class BomberDamage : EnemyDamage
{
    protected override bool HandleHit(GameObject hitObject)
    {
        if (hitObject.tag == targetTag.ToString())
        {
            GetComponent<EnemyDeath>().Kill(true, null);
        }

        return false;
    }
}
