// Stand-in for the Com.Google.Android.Gms.Common.Api types that src/Com names (the Android library is not available here).
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}
