/*
 * A button handler that pauses the level music and then does one of three things, in this
 * priority: reloads the current scene, loads sceneName, or asks GameLogic to load levelID.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
    public string sceneName;
    public bool restart;
    public bool exit;
    public LevelIDs levelID;

    void Start() {
    }

    public void OnButtonClicked() {
        Singleton<GameLogic>.Instance.levelAudioManager.PauseMusic();

        if (restart) {
            Application.LoadLevel(Application.loadedLevelName);
        } else if (sceneName != string.Empty) {
            Application.LoadLevel(sceneName);
        } else {
            Singleton<GameLogic>.Instance.LoadLevel(levelID);
        }
    }
}
