// Stand-in for UnityEngine.Social (engine not available here): there is no platform achievements screen to show.
namespace UnityEngine
{
    public static class Social
    {
        public static void ShowAchievementsUI()
        {
            Debug.Log("Social stand-in: ShowAchievementsUI");
        }
    }
}
