// Stand-in for UnityEngine.SocialPlatforms.ILocalUser (engine not available here).
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }
}
