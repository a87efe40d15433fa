/// <summary>
/// Nine level display tokens, from Available through Star3Animated.
/// </summary>
public enum LevelInfoTokens
{
	Available,
	AvailableAnimated,
	Played,
	Completed,
	CompletedAnimated,
	Stars,
	Star1Animated,
	Star2Animated,
	Star3Animated
}
