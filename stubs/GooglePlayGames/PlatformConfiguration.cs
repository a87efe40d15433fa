// Stand-in for GooglePlayGames.Native.PInvoke.PlatformConfiguration, named by src/GooglePlayGames/IClientImpl.cs.
namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}
