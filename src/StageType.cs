/// <summary>
/// Eight stage types, with Create first and None last.
/// </summary>
public enum StageType
{
	Create,
	Move,
	Talk,
	Duration,
	AddToIndex,
	PlaySound,
	CreateTower,
	None
}
