/// <summary>
/// Two function kinds: StartMove and SetNextDialogueStage.
/// </summary>
public enum FunctionType
{
	StartMove,
	SetNextDialogueStage
}
