/// <summary>
/// Three fall settings: None, ForceFall and ForceNoFall.
/// </summary>
public enum FallFlags
{
	None,
	ForceFall,
	ForceNoFall
}
