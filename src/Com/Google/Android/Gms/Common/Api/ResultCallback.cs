/*
 * Declares a callback that receives a result of type R, constrained to Result.
 */
namespace Com.Google.Android.Gms.Common.Api {
    public interface ResultCallback<R> where R : global::Com.Google.Android.Gms.Common.Api.Result {
        void onResult(R arg_Result_1);
    }
}
