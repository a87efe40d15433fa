/*
 * Has the achievement manager update achievements once, when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UpdateAcheivements : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		Singleton<GameLogic>.Instance.achievementManager.UpdateAchievements();
	}	
}
