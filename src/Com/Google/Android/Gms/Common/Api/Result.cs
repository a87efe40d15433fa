/*
 * Declares a result type whose single member returns its Status.
 */
namespace Com.Google.Android.Gms.Common.Api {
    public interface Result {
        global::Com.Google.Android.Gms.Common.Api.Status getStatus();
    }
}
