/// <summary>
/// Two shoot modes, All and Sequential, with default numbering.
/// </summary>
public enum ShootMode
{
	All,
	Sequential
}
