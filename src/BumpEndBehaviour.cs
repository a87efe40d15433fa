/*
 * When an animator state exits, destroys the object only if the animator's name contains FBX_Bump.
 */
using UnityEngine;

public class BumpEndBehaviour : StateMachineBehaviour
{

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (animator.name.Contains("FBX_Bump"))
		{
			Destroy(animator.gameObject);
		}
	}
}
