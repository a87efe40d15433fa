/// <summary>
/// Exposes a read-only BossState value through the property state.
/// </summary>
internal interface IBossState
{
	BossState state { get; }
}
