/*
 * Ten seconds after Start, sets the Tower_Guard profile flag and has the achievement manager
 * update achievements.
 */
using UnityEngine;
using DG.Tweening;
public class UnlockAchievementTest : MonoBehaviour
{
	void Start()
	{
		Sequence s = DOTween.Sequence();
		s.AppendInterval(10f);
		s.AppendCallback(() => 
		{
			Singleton<GameLogic>.Instance.profileManager.SetBool(TokenTypes.Tower_Guard.ToString(), true);
			Singleton<GameLogic>.Instance.achievementManager.UpdateAchievements();
		});
	}
}
