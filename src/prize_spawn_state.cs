using UnityEngine;

/// <summary>
/// Estado prize spawn
/// </summary>
public class prize_spawn_state : StateMachineBehaviour
{
    private int stars_total_int = Animator.StringToHash("StarsTotal");

    /// <summary>
    /// Eventos a realizar al encontrar el premio
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<PrizeCeoEvents>().CreateCards();
        // Set after the cards exist so the star count is ready when the animator next reads it.
        animator.SetInteger(stars_total_int, Singleton<GameLogic>.Instance.starManager.GetNumStars());
    }
}
