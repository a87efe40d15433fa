/*
 * A wave that counts as complete once no enemy-tagged object has EnemyHealth above zero and none
 * is a TofuProjectile.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class KillAllEnemiesWave : Wave
{
    public bool showDebugMessages;
    public bool dontDisableButtons;

    //used by wave manager
    public override bool ConditionSatisfied()
    {
        var objects = GameObject.FindGameObjectsWithTag(Tags.Enemy.ToString());
        foreach (var o in objects)
        {
            // An object with EnemyHealth blocks completion only while it is alive. An object
            // without EnemyHealth blocks it only if it carries a TofuProjectile.
            var e = o.GetComponent<EnemyHealth>();
            if (e != null) {
                if (e.health > 0f) {
                    return false;
                }
            }
            else if (e == null) {
                var e2 = o.GetComponent<TofuProjectile>();
                if (e2 != null) {
                    return false;
                }
            }
        }

        // This runs on every call that returns true. Unless dontDisableButtons is set, each tower
        // button under Canvas_Slots_Towers is made non-interactable and has its tweens killed, and
        // a selected button is deselected.
        if(!dontDisableButtons) {
            var sc = GameObject.Find("Canvas_Slots_Towers");
            var tbs = sc.GetComponentsInChildren<TowerButton>();
            foreach (var tb in tbs) {
                tb.GetComponent<Button>().interactable = false;  //also, the button is not responsive anymore
                tb.DOKill();
                if (tb.buttonIsSelected) {
                    tb.OnDeselected();
                }
            }
        }

        return true;
    }
}
