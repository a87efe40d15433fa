/*
 * Each OnClick flips the level music between paused and playing, based on LevelAudioManager's
 * IsMusicPaused.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour
{

    public void OnClick()
    {
        LevelAudioManager audioManager = Singleton<GameLogic>.Instance.levelAudioManager;

        if (audioManager.IsMusicPaused)
        {
            audioManager.UnpauseMusic();
        }
        else
        {
            audioManager.PauseMusic();
        }
    }
}
