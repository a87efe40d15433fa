using UnityEngine;

/// <summary>
/// Another path to the level start: leaving this animator state calls OnCameraEndZoom.
/// </summary>
public class CameraOnStartState : StateMachineBehaviour
{

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Singleton<GameLogic>.Instance.cameraManager.OnCameraEndZoom();
    }
}
