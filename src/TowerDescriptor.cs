/*
 * Keeps one tower slot's prefab, price, cooldown and display data, binds it to a UI button, and
 * runs the slot's reload timer. Start sets the slot ready (cd 0) or reloading (cd equal to
 * cooldown) from availableOnStart. Update then counts cd down on each unpaused frame until the
 * slot is ready again. PopTower charges the price through the coffee manager, restarts the
 * countdown and hands back the tower type. Setting button or Available pushes the icon, price and
 * ready state onto the button.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TowerDescriptor : Pausable, IDescriptor
{
	public GameObject towerPrefab;
	public TowerTypes towerType;
	public bool availableOnStart;
	public int price;
	public float cooldown;
	public float originalCooldown;
	float cd;
	private TowerButton _button;
	public string TowerName;
	public string TowerNameLower;
	public string TowerDescription;
	public GameObject TowerAvatar;
	public GameObject TowerAvatarEnc;
	public GameObject TowerDragIcon;
	public Sprite UIImage;
	public Sprite UIImageSA;
	public string SpecialName;
	public string SpecialDescription;
	public Sprite photo1;
	public Sprite photo2;
	public Sprite photo3;
	public Sprite photoSpecial1;
	public Sprite photoSpecial2;
	public Sprite photoSpecial3;

	public string encDescShort;
	public string encDescLong;

	public string encSADescShort;
	public string encSADescLong;

	public Sprite encPhoto;

	public Sprite UIIcon
	{
		get
		{
			// The level's overridedPrefs, when overridePrefs is set, replace the profile's answer
			// entirely, so a level can grant or deny the special-attack icon.
			TokenTypes tkn = TokenHandler.GetSpecialAttackToken(towerType);
			
			CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b;
			
			b = Singleton<GameLogic>.Instance.profileManager.GetBool(tkn);

			if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridePrefs)
			{
				b = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridedPrefs.GetBool(tkn);
			}
			
			if (b)
			{
				return UIImageSA;
			}
			else
			{
				return UIImage;
			}
		}
	}

	public string Name
	{
		get
		{
			return TowerName;
		}
	}

	public string Description
	{
		get
		{
			return TowerDescription;
		}
	}

	public Sprite Image
	{
		get
		{
			return UIImage;
		}
	}

	public virtual TowerButton button
	{
		get
		{
			return _button;
		}
		set
		{
			_button = value;
			// The button needs a child named "TowerSlotPriceText" holding a Text, and it gets a
			// back-link to this descriptor.
			_button.GetComponent<Image>().sprite = UIIcon;
			_button.transform.Find("TowerSlotPriceText").GetComponent<Text>().text = "" + price;
			_button.towerDescriptor = this;
		}
	}
	private CoffeeManager coffeeManager;
	private bool available;
	public bool Available
	{
		get
		{
			return available;
		}
		set 
		{
			// With no button assigned yet, only the stored flag changes.
			if(button)
			{
				if(value == true)
				{
					button.SetAvailable(true);
				}
				else
				{
					button.SetAvailable(false);
				}
			}
			available = value;
		}
	}

	protected virtual void Init()
	{

	}
	void Start()
	{
		coffeeManager = Singleton<GameLogic>.Instance.coffeManager;
		if(availableOnStart == true)
		{
			Available = true;
			cd = 0;
		}
		else
		{
			Available = false;
			cd = cooldown;
		}
		Init();
	}
	
	void Update()
	{
		if(paused)
		{
			return;
		}
		if(Available == false)
		{
			// When the countdown runs out, cd is set to 0 and the slot turns available again; the next
			// use reloads it.
			if(cd > 0)
			{
				cd -= Time.deltaTime;
			}
			else
			{
				cd = 0;
				Available = true;
			}
		}
		ProtectedUpdate();
	}

	protected virtual void ProtectedUpdate()
	{

	}

	/// <summary>
	/// This is 0 when ready and rises toward 1 just after use; for example, cooldown 10 and cd 2.5
	/// give 0.25.
	/// </summary>
	public float GetNormalizedTimeToRestore()
	{
		float a = Mathf.Max(cd, 0);
		return a / cooldown;
	}

	public virtual TowerTypes PopTower()
	{
		if(available)
		{
			// The countdown restarts at the full cooldown before the slot turns unavailable. A
			// slot that is not ready charges nothing and returns None.
			cd = cooldown;
			Available = false;
			coffeeManager.TakeCoffe(price);
			return towerType;
		}
		return TowerTypes.None;
	}
}
