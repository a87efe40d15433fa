/// <summary>
/// Thirteen GUI part values: None first, then CoffeeCounter through BossProgress.
/// </summary>
public enum GUIPartsActivation
{
	None,
	CoffeeCounter,
	CashCounter,
	DeleteButton,
	SpecialAbilityButton,
	TowerSlots,
	PowerSlots,
	EndTap,
	LevelProgress,
	TaskIcon,
	TaskPanel,
	EncyclopediaButton,
	BossProgress
}
