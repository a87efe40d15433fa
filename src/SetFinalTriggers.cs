/*
 * On start, triggers the stamp's end animation if a spawned stamp exists, commits money and resets
 * the time scale to 1.
 */
using UnityEngine;

public class SetFinalTriggers : MonoBehaviour
{
    private void Start()
    {
        GameObject stamp = GameObject.Find("PS_09_Stamp(Clone)");
        if (stamp != null)
        {
            Animator anim = stamp.GetComponentInChildren<Animator>();
            anim.SetTrigger("Trigger_StampEnd");
        }

        Singleton<GameLogic>.Instance.moneyManager.Commit();

        Time.timeScale = 1;
    }
}
