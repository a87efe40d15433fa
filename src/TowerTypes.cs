/// <summary>
/// Thirteen tower values: None first, then Coffee_Express through CEO.
/// </summary>
public enum TowerTypes
{
	None,
	Coffee_Express,
	HR_Junior,
	HR_Manager,
	HR_Senior,
	Guard,
	Cleaning_Lady,
	Logistics_Junior,
	Logistics_Manager,
	Logistics_Senior,
	Mobile_PR_Specialist,
	Super_Coffee_Express,
	CEO
}
