/// <summary>
/// Three coffee spawner settings: None, Enable and Disable.
/// </summary>
public enum CoffeeSpawnerLogic
{
	None,
	Enable,
	Disable
}
