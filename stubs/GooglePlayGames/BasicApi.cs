// Stand-in for GooglePlayGames.BasicApi types that src/GooglePlayGames names (the plugin is not available here).
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
    }

    public class PlayerStats
    {
    }

    public struct PlayGamesClientConfiguration
    {
    }
}
