/*
 * Fills in the prize panel for the current level and unlocks its rewards once the description is
 * shown. Start picks the first prize set on the level descriptor, in the order tower, powerup,
 * special attack, upgrade. It writes that prize's localized type, name and description and its
 * sprites, and queues its unlock token with the level's extra reward tokens. The Show methods turn
 * the texts on one by one, and ShowRewardDescription writes every queued token to the profile.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Representa el evento de mostrar el premio, ya sea torre, SA o potenciador
/// </summary>
public class PrizeRewardEvents : MonoBehaviour
{
    public Text prizeType;
    public Text prizeName;
    public Text prizeDesc;
    public SpriteRenderer photo1;
    public SpriteRenderer photo2;
    public SpriteRenderer photo3;

    private GameObject towerPrize;
    private GameObject powerPrize;
    private GameObject saPrize;
    private GameObject upgradePrize;

    protected AudioSource asource;

    /// <summary>
    /// Filled once in Start and used in ShowRewardDescription; when no prize slot is set it holds
    /// only the level's reward tokens, and the texts keep their scene values.
    /// </summary>
    List<TokenTypes> unlockTokens = new List<TokenTypes>();
	
	private void Start()
	{	
		asource = GetComponent<AudioSource> ();

        towerPrize = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.prizeTower;
        powerPrize = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.prizePower;
        saPrize = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.prizeSA;
        upgradePrize = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.prizeUpgrade;

        // Only one branch runs even if several prize slots are set, with the tower slot first.
        if (towerPrize != null)
        {
            TowerDescriptor tDes = towerPrize.GetComponent<TowerDescriptor>();
            prizeType.text = Singleton<GameLogic>.Instance.textManager.GetString("prize_type_tower");
            prizeName.text = Singleton<GameLogic>.Instance.textManager.GetString(tDes.TowerName);
            prizeDesc.text = Singleton<GameLogic>.Instance.textManager.GetString(tDes.TowerDescription);
            photo1.sprite = tDes.photo1;
            photo2.sprite = tDes.photo2;
            photo3.sprite = tDes.photo3;
            unlockTokens.Add(TokenHandler.GetToken(tDes.towerType));
        }
        else if (powerPrize != null)
        {
            PowerupDescriptor pDes = powerPrize.GetComponent<PowerupDescriptor>();
            prizeType.text = Singleton<GameLogic>.Instance.textManager.GetString("prize_type_power");
            prizeName.text = Singleton<GameLogic>.Instance.textManager.GetString(pDes.PowerName);
            prizeDesc.text = Singleton<GameLogic>.Instance.textManager.GetString(pDes.PowerDescription);
            photo1.sprite = pDes.photo1;
            photo2.sprite = pDes.photo2;
            photo3.sprite = pDes.photo3;
            unlockTokens.Add(TokenHandler.GetToken(pDes.powerupType));
        }
        else if (saPrize != null)
        {
            TowerDescriptor tDes = saPrize.GetComponent<TowerDescriptor>();
            // The type line joins the special attack label, the tower's lowercase name and an
            // exclamation mark into one string.
            prizeType.text = Singleton<GameLogic>.Instance.textManager.GetString("prize_type_sa") + Singleton<GameLogic>.Instance.textManager.GetString(tDes.TowerNameLower) + "!";
            prizeName.text = Singleton<GameLogic>.Instance.textManager.GetString(tDes.SpecialName);
            prizeDesc.text = Singleton<GameLogic>.Instance.textManager.GetString(tDes.SpecialDescription);
            // The special attack and upgrade branches skip any photo renderer left unassigned; the
            // tower and powerup branches do not check.
            if (photo1 != null) photo1.sprite = tDes.photoSpecial1;
            if (photo2 != null) photo2.sprite = tDes.photoSpecial2;
            if (photo3 != null) photo3.sprite = tDes.photoSpecial3;
            // The special attack token comes from the tower type through a different lookup than
            // the tower's own unlock token.
            unlockTokens.Add(TokenHandler.GetSpecialAttackToken(tDes.towerType));
        }
        else if (upgradePrize != null)
        {
            UpgradeDescriptor uDes = upgradePrize.GetComponent<UpgradeDescriptor>();
            prizeType.text = Singleton<GameLogic>.Instance.textManager.GetString("prize_type_upg");
            prizeName.text = Singleton<GameLogic>.Instance.textManager.GetString(uDes.UpgradeName);
            prizeDesc.text = Singleton<GameLogic>.Instance.textManager.GetString(uDes.UpgradeDescription);
            if (photo1 != null) photo1.sprite = uDes.photo1;
            if (photo2 != null) photo2.sprite = uDes.photo2;
            if (photo3 != null) photo3.sprite = uDes.photo3;
            unlockTokens.Add(uDes.token);
        }


        // Level reward tokens follow the prize token, so all of them are unlocked in the same
        // pass.
        foreach (TokenTypes token in Singleton<GameLogic>.Instance.CurrentLevelDescriptor.rewardTokens)
        {
            unlockTokens.Add(token);
        }

    }
	

	/// <summary>
	/// Eventos de sonido
	/// </summary>
	/// <param name="sound">Sonido</param>
	public void PlaySound (AudioClip sound)
	{
		if (asource != null)
			asource.PlayOneShot(sound);
	}

    public void ShowRewardType()
    {
        prizeType.enabled = true;
    }

    public void ShowRewardName()
    {
        prizeName.enabled = true;
    }
    
    public void ShowRewardDescription()
    {
        prizeDesc.enabled = true;
        ProfileManager pManager = Singleton<GameLogic>.Instance.profileManager;

        // Each token is stored as a true flag keyed by its enum name, and Commit runs once per
        // token, so an empty list writes nothing and never calls Commit.
        foreach(TokenTypes token in unlockTokens)
        {
            pManager.SetBool(token.ToString(), true);
            Singleton<GameLogic>.Instance.moneyManager.Commit();
        }
    }
}
