using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TitleScreenPlayButton : MonoBehaviour
{

    public string mapSceneName;

    /// <summary>
    /// New players start straight in level A01. Once A02 is available, the map scene opens instead.
    /// </summary>
    public void OnClick()
    {
        GameObject fadePrefab = (GameObject)Instantiate(Singleton < GameLogic >.Instance.GlobalDescriptor.fadeInPrefab);
        LoadingScreen ls = fadePrefab.GetComponent<LoadingScreen>();

        ObscuredBool b = Singleton < GameLogic >.Instance.profileManager.GetLevelBool(LevelIDs.A02, LevelInfoTokens.Available);

        // Which handler to attach is decided at click time, not when the fade completes.
        if ((bool)b)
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
