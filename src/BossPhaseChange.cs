/// <summary>
/// Three boss phase transitions: ToB, ToC and ToD.
/// </summary>
public enum BossPhaseChange
{
	ToB,
	ToC,
	ToD
}
