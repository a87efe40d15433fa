/// <summary>
/// Two attack trigger modes: TargetAndCooldown and Cooldown.
/// </summary>
public enum AttackTriggerType
{
	TargetAndCooldown,
	Cooldown
}
