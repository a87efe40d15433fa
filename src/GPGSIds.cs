/// <summary>
/// Holds twelve string constants named achievement_ followed by a title, each set to an uppercase
/// ACHIEVEMENT_ID_ string. Being const, each value is copied into the code that reads it at compile
/// time, so a changed value only takes effect in callers that are rebuilt. Callers use these names
/// rather than repeating the literal strings.
/// </summary>
public static class GPGSIds
{
	public const string achievement_got_some_change = "ACHIEVEMENT_ID_GOT_SOME_CHANGE";
	public const string achievement_hipstar = "ACHIEVEMENT_ID_HIPSTAR";
	public const string achievement_showdown = "ACHIEVEMENT_ID_SHOWDOWN";
	public const string achievement_a_star = "ACHIEVEMENT_ID_A_STAR";
	public const string achievement_more_money = "ACHIEVEMENT_ID_MORE_MONEY";
	public const string achievement_meet_the_hipsters = "ACHIEVEMENT_ID_MEET_THE_HIPSTERS";
	public const string achievement_the_staff = "ACHIEVEMENT_ID_THE_STAFF";
	public const string achievement_root_of_all_evil = "ACHIEVEMENT_ID_ROOT_OF_ALL_EVIL";
	public const string achievement_showdown_ii = "ACHIEVEMENT_ID_SHOWDOWN_II";
	public const string achievement_fully_upgraded = "ACHIEVEMENT_ID_FULLY_UPGRADED";
	public const string achievement_use_your_powers = "ACHIEVEMENT_ID_USE_YOUR_POWERS";
	public const string achievement_super_star = "ACHIEVEMENT_ID_SUPER_STAR";
}
