// Stand-in for UnityEngine.RuntimeAnimatorController (engine not available here); the host builds
// StandIn.AnimController, which derives from it.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
