/*
 * A Tower-tagged collider entering this trigger loses all its current health at once through its
 * Health component.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class BossJukeboxDamage : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == Tags.Tower.ToString())
        {
            var h = col.GetComponent<Health>();
            h.ConsumeHealth(h.CurrentHealth);
        }
    }
}
