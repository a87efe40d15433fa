/// <summary>
/// Four boss health states, named A, B, C and D.
/// </summary>
public enum BossHealthState
{
	A,
	B,
	C,
	D
}
