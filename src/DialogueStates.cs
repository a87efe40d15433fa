/*
 * When the animator leaves the state this behaviour sits on, it calls Move or ActivateNextStage on
 * the animator object's DialogueCharacterEvents, chosen by functionType; any other value does
 * nothing.
 */
using UnityEngine;

public class DialogueStates : StateMachineBehaviour 
{
	public FunctionType functionType;

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		DialogueCharacterEvents dialogueEvents = animator.GetComponent<DialogueCharacterEvents> ();
		switch (functionType) 
		{
		case FunctionType.StartMove:
			dialogueEvents.Move();
			break;
		case FunctionType.SetNextDialogueStage:
			dialogueEvents.ActivateNextStage();
			break;
		}
	}
}
