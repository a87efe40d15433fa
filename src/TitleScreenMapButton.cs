/*
 * On click, spawns the global fade-in prefab and loads the scene named mapSceneName once its
 * LoadingScreen reports that the fade finished.
 */
using UnityEngine;

public class TitleScreenMapButton : MonoBehaviour
{

    public string mapSceneName;

    public void OnClick()
    {
        GameObject fadeIn = Instantiate(Singleton<GameLogic>.Instance.GlobalDescriptor.fadeInPrefab);
        LoadingScreen ls = fadeIn.GetComponent<LoadingScreen>();
        ls.fadeCompletedEvent += delegate()
        {
            Application.LoadLevel(mapSceneName);
        };
    }
}
