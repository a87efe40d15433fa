/// <summary>
/// Twelve power-up values: None first, ending with Special and Delete.
/// </summary>
public enum PowerupTypes
{
	None,
	Statue,
	Teleport,
	Trap,
	Treadmill,
	Anvil,
	Bomb,
	Heal,
	AC_Cold,
	AC_Hot,
	Special,
	Delete
}
