/*
 * On leaving this animator state, advances a boss through its phase objects, which are the first
 * four children of the animator's parent. The next phase object is activated, the parent's
 * StateMachine is pointed at its Animator, and the previous phase is deactivated.
 */
using UnityEngine;

public class StageReplaceinstance : StateMachineBehaviour
{
    public BossPhaseChange phaseChange;

    private GameObject phaseA;
    private GameObject phaseB;
    private GameObject phaseC;
    private GameObject phaseD;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Transform parent = animator.transform.parent;
        StateMachine machine = parent.GetComponent<StateMachine>();

        phaseA = parent.GetChild(0).gameObject;
        phaseB = parent.GetChild(1).gameObject;
        phaseC = parent.GetChild(2).gameObject;
        phaseD = parent.GetChild(3).gameObject;

        // Only ToB, ToC and ToD change anything. For example, ToC shows child 2 and hides child 1.
        // Any other value leaves the phases as they are.
        switch (phaseChange)
        {
            case BossPhaseChange.ToB:
                phaseB.SetActive(true);
                // Only the StateMachine's primary animator changes here; its allAnimators array is
                // left as it is.
                machine.ReplaceAnimator(phaseB.GetComponent<Animator>());
                phaseA.SetActive(false);
                break;
            case BossPhaseChange.ToC:
                phaseC.SetActive(true);
                machine.ReplaceAnimator(phaseC.GetComponent<Animator>());
                phaseB.SetActive(false);
                break;
            case BossPhaseChange.ToD:
                phaseD.SetActive(true);
                machine.ReplaceAnimator(phaseD.GetComponent<Animator>());
                phaseC.SetActive(false);
                break;
        }
    }
}
