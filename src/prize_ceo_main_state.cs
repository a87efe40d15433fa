using UnityEngine;

/// <summary>
/// Representa el estado del ceo prize
/// </summary>
public class prize_ceo_main_state : StateMachineBehaviour
{
    /// <summary>
    /// Eventos a realizar al entrar
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Each entry into the main state advances the host one step, so the animator graph decides
        // how many steps run.
        animator.GetComponent<PrizeCeoEvents>().OnMainEnter();
    }
}
