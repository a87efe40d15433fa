using UnityEngine;

/// <summary>
/// Representa las recompensas de un premio
/// </summary>
public class PrizeDescriptor : MonoBehaviour
{
    public TowerTypes unlockTowers;
    public TowerTypes unlockSpecialAttack;
    public PowerupTypes unlockPowerup;

    /// <summary>
    /// Declara las recompensas de un nivel superado
    /// </summary>
    public void Reward ()
	{	
		Singleton<GameLogic>.Instance.profileManager.SetBool (TokenHandler.GetToken(unlockTowers).ToString(), true);
		Singleton<GameLogic>.Instance.profileManager.SetBool (TokenHandler.GetSpecialAttackToken(unlockSpecialAttack).ToString(), true);
		Singleton<GameLogic>.Instance.profileManager.SetBool (TokenHandler.GetToken(unlockPowerup).ToString(), true);
	}
}
