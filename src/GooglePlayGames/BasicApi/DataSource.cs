/*
 * Two read sources with explicit integer values 0 and 1.
 */
namespace GooglePlayGames.BasicApi {
    public enum DataSource : int {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,
    }
}
