/*
 * Receives animation events for one tower: it switches weapon objects on, fires projectiles
 * through the active weapon's TowerShoot, and plays sounds. Init finds the tower's stats, tile and
 * health in its parents, and the other handlers rely on them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TowerEvents : Basic_Events
{
	TowerStats ts;
	TowerTile tt;
	TowerHealth th;

	public delegate void AnimHandler();
	public event AnimHandler weaponSpecialOnEvent;
	public event AnimHandler weaponNormalOnEvent;

	protected override void Init()
	{
		base.Init ();
		ts = GetComponentInParent<TowerStats>();
		tt = GetComponentInParent<TowerTile>();
		th = GetComponentInParent<TowerHealth>();
	}

	public void WeaponSpecialOn()
	{
		tt.WeaponSpecial.SetActive(true);
		if (weaponSpecialOnEvent != null) 
		{
			weaponSpecialOnEvent ();	
		}
	}
	
	public void WeaponNormalOn()
	{
		tt.WeaponNormal.SetActive(true);
		// Turning the normal weapon on also ends invincibility.
		th.isInvincible = false;
		if (weaponNormalOnEvent != null) 
		{
			weaponNormalOnEvent ();	
		}
	}
	
	public void TowerShoot()
	{
		// The normal weapon is checked first, so if both weapons are active, only it fires. With
		// neither active, nothing fires.
		if(tt.WeaponNormal.activeSelf)
		{
			tt.WeaponNormal.GetComponent<TowerShoot>()
				.CreateProjectiles();
		}
		else if(tt.WeaponSpecial.activeSelf)
		{
			tt.WeaponSpecial.GetComponent<TowerShoot>()
				.CreateProjectiles();
		}
	}

	public void WinGame(AudioClip sound)
	{
		// The level audio manager decides, per audio source and tower type, whether this tower may
		// play the win sound.
		if(Singleton<GameLogic>.Instance.levelAudioManager
			.CanPlayWinSource(asource, ts.towerType))
		{	
			asource.PlayOneShot(sound);	
		}
		
	}

	/// <summary>
	/// With neither weapon active, towerShoot stays null and the call throws.
	/// </summary>
	public void AttackLoopEnd()
	{
		TowerShoot towerShoot = null;
		if(tt.WeaponNormal.activeSelf)
		{
			towerShoot = tt.WeaponNormal.GetComponent<TowerShoot>();
		}
		else if(tt.WeaponSpecial.activeSelf)
		{
			towerShoot = tt.WeaponSpecial.GetComponent<TowerShoot>();
		}

		towerShoot.OnLoopStepEnded();
	}

	public void PlaySound(AudioClip sound)
	{
		if(asource != null)
		{	
			asource.PlayOneShot(sound);	
		}
	}
}
