// Stand-in for UnityEngine.XR.ARFoundation (not available here): the AR state names and the session component; no state is reported.
namespace UnityEngine.XR.ARFoundation
{
    public enum ARSystemState
    {
        Unsupported,
        Ready
    }

    public class ARSession : Behaviour { }
}
