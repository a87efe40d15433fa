/*
 * Passes a win animation between towers. Entering the Win state records the animated tower as the
 * winner. Leaving it picks another tower and fires that tower's Win trigger. The choice prefers a
 * tower of a different type, then one of the same type, then the same tower when it is the only
 * one. A tower whose special is running gets the trigger only when the special's finished event
 * fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TowerWin_state : StateMachineBehaviour
{
    /// <summary>
    /// Static, so one winner is shared by every instance of this state. It is set on entry and read
    /// when the next winner is chosen.
    /// </summary>
    public static TowerStats currentWinner;
    private int win_trg = Animator.StringToHash("Win");

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        currentWinner = animator.GetComponentInParent<TowerStats>();
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Scene curScene = SceneManager.GetActiveScene();
        // No next winner is chosen in the _OUTRO scene, so the handoff stops there.
        if(curScene.name == "_OUTRO")
        {
            return;
        }

        SetNextWinner();
    }

    void SetNextWinner()
    {
        GameObject[] towers = Helpers.FindGameObjectsWithTag(Tags.Tower);

        TowerStats winner = null;

        // With one tower or none, the current winner wins again.
        if(towers.Length > 1)
        {
            List<TowerStats> sameTowers = new List<TowerStats>();
            // Shuffling first makes the pick random among equal candidates. For example, with A
            // (type 1, current), B (type 1) and C (type 2), any order gives C.
            Helpers.reshuffle(towers);

            for (int i = 0; i < towers.Length; ++i)
            {

                TowerStats t = towers[i].GetComponent<TowerStats>();

                if (t == null) continue;
                if (t == currentWinner) continue;

                if (t.towerType == currentWinner.towerType)
                {
                    sameTowers.Add(t);
                }
                else
                {
                    winner = t;
                    break;
                }
            }

            // Only same-type towers were found, so the first of the shuffled ones is used.
            if(winner == null && sameTowers.Count > 0)
            {
                winner = sameTowers[0];
            }
        }
        else
        {
            winner = currentWinner;
        }

        if (winner != null)
        {
            WinTower(winner.gameObject);
        }
    }

    void WinTower(GameObject tower)
    {
        TowerSpecial special = tower.GetComponent<TowerSpecial>();
        if (special != null)
        {
            StateMachine sm = tower.GetComponent<StateMachine>();

            // If the special is running, the trigger waits until it finishes; the handler removes
            // itself when it runs.
            if (!special.SpecialActivated)
            {
                sm.SetTrigger(win_trg);
                return;
            }
            else
            {
                // The handler is declared before it is assigned so the delegate body can refer to
                // itself.
                TowerSpecial.EventHandler onFinished = null;
                onFinished = delegate (UnityEngine.Object caller) {
                    special.specialFinishedEvent -= onFinished;
                    sm.SetTrigger(win_trg);
                };
                special.specialFinishedEvent += onFinished;
            }

            
        }


    }
}
