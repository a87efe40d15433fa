/*
 * Starts play from the title screen behind a fade-in. When the fade completes, it loads the map
 * scene if level A02 is marked available, and otherwise loads level A01 directly.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TitleScreenPlayButton : MonoBehaviour
{

    public string mapSceneName;

    public void OnClick()
    {
        GameObject fadeIn = Instantiate(Singleton < GameLogic >.Instance.GlobalDescriptor.fadeInPrefab);
        LoadingScreen ls = fadeIn.GetComponent<LoadingScreen>();

        // The choice is made at click time, not when the fade ends. If A02 is not yet available,
        // the player goes straight into A01.
        if ((bool)Singleton < GameLogic >.Instance.profileManager.GetLevelBool(LevelIDs.A02, LevelInfoTokens.Available))
        {
            ls.fadeCompletedEvent += delegate()
            {
                Application.LoadLevel(mapSceneName);
            };
        }
        else
        {
            ls.fadeCompletedEvent += delegate()
            {
                Singleton < GameLogic >.Instance.LoadLevel(LevelIDs.A01);
            };
        }
    }
}
