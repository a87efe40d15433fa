/*
 * Pairs an achievement ID string with a boolean result.
 */
namespace GooglePlayGames
{
    internal struct AchievementResolveResult
    {
        public string achievementID;
        public bool result;
    }
}
