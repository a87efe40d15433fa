/*
 * Extends Result so a stats load result also exposes its PlayerStats.
 */
using Com.Google.Android.Gms.Common.Api;
namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result {
        global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
    }
}
