/*
 * Serializable pair of an achievement's name and its sprite, filled through the constructor.
 */
using UnityEngine;

[System.Serializable]
public class CanvasAchievementEntry {

	public string achievementName;
	public Sprite achievementImage;

	public CanvasAchievementEntry(string s, Sprite i)
	{
		achievementName = s;
		achievementImage = i;
	}
}
