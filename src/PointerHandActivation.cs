/// <summary>
/// Eight values: None first, then level-prefixed targets such as A01_TowerSlot1.
/// </summary>
public enum PointerHandActivation
{
	None,
	A01_TowerSlot1,
	A02_DeleteButtton,
	A02_SAButton,
	A03_TowerSlot2,
	A04_PowerSlot1,
	A07_PowerSlot2,
	A08_Encyclopedia
}
