// Stand-in for Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject, named by src/Com/.../Stats.cs.
namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
