/*
 * References to the text and image parts of one achievement row.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementEntry : MonoBehaviour 
{
    public Text achievementName;
    public Text achievementDescription;
    public Image achievementImage;
    public Image achievementBackground;
    public Image achievementTick;
}
