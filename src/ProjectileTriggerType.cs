/// <summary>
/// Two projectile trigger modes: Event and Cooldown, with default numbering.
/// </summary>
public enum ProjectileTriggerType
{
	Event,
	Cooldown
}
