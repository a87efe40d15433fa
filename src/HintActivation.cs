/// <summary>
/// Nine hint values: None first, then SA through SAandTeleportation.
/// </summary>
public enum HintActivation
{
	None,
	SA,
	Delete,
	PowerStatue,
	PowerTeleport,
	AllPowers,
	SAandAllTowers,
	Encyclopedia,
	SAandTeleportation
}
