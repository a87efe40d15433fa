/// <summary>
/// Two attack kinds, Single and Staged, with default numbering.
/// </summary>
public enum AttackType
{
	Single,
	Staged
}
