/// <summary>
/// Two play kinds: FirstTime and Subsequent, in that order.
/// </summary>
public enum PlayType
{
	FirstTime,
	Subsequent
}
