/*
 * Holds the achievement list that the manager and window read by index.
 */
using UnityEngine;

public class AchievementDatabase : MonoBehaviour 
{
    public Achievement[] achievements;
}
