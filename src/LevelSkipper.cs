/*
 * Flips GameLogic's level-skipping flag and colors this Image green when it is on and blue when it
 * is off; it can also open the platform achievements UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSkipper : MonoBehaviour {
    public void ToggleSkipper() {
        Singleton<GameLogic>.Instance.skippingLevelsEnabled = !Singleton<GameLogic>.Instance.skippingLevelsEnabled;

        if (Singleton<GameLogic>.Instance.skippingLevelsEnabled) {
            GetComponent<Image>().color = Color.green;
        } else {
            GetComponent<Image>().color = Color.blue;
        }
    }

    public void TurnOnAchievements() {
        UnityEngine.Social.ShowAchievementsUI();
    }
}
