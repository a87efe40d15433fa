// Stand-in for UnityEngine.XR.ARFoundation (not available here): AR is reported unsupported.
namespace UnityEngine.XR.ARFoundation
{
    public enum ARSystemState
    {
        Unsupported,
        Ready
    }

    public class ARSession : Behaviour
    {
        public static ARSystemState state { get { return ARSystemState.Unsupported; } }
    }
}
