/// <summary>
/// Boss states: None first, then Idle, Move, Throw, Shoot, Fall.
/// </summary>
public enum BossState
{
	None,
	Idle,
	Move,
	Throw,
	Shoot,
	Fall
}
