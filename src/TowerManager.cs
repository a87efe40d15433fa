using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Owns slot buttons, slot selection, tower placement and the spawn and loss counts for a level.
/// </summary>
public class TowerManager : MonoBehaviour, IPausable, ILevelManager
{
	TowerDescriptor _selectedDescriptor;
	GameObject _selectedTower;

	public List<TowerDescriptor> selectedTowers = new List<TowerDescriptor>();
	public List<TowerSelector> towerSelectors = new List<TowerSelector>();
	List<TowerDescriptor> towerDescriptorInstances = new List<TowerDescriptor>();
	public List<TowerTypes> unlockedTowers = new List<TowerTypes>();
	public SortedList<int, TowerButton> towerButtons = new SortedList<int, TowerButton>();
	Dictionary<int, float> rowToZOffset = new Dictionary<int, float>();
	Dictionary<TowerTypes, List<GameObject>> spawnedTowers = new Dictionary<TowerTypes, List<GameObject>>();
	List<TowerTypes> destroyedTowers;
	public List<TowerTypes> DestroyedTowers
	{
		get
		{
			return destroyedTowers;
		}
	}

	public event TowerSelectionHandler towersSelectedEvent;
	public event TowerSelectionHandler towersDeselectedEvent;
	public event TowerEventHandler towerDeathEvent;
	public event TowerSpawnEventHandler towerSpawnEvent;

	bool buttonsInitialized;
	int numSpawnedTowers;
	int numDestroyedTowers;

	/// <summary>
	/// Throws for a type that was never added, that is, before OnInitLevel.
	/// </summary>
	public int GetNumSpawnedTowersOfType(TowerTypes towerType)
	{
		return spawnedTowers[towerType].Count;
	}

	public int GetNumSpawnedTowers()
	{
		int total = 0;
		Array values = Enum.GetValues(typeof(TowerTypes));
		foreach(TowerTypes tt in values)
		{
			total += spawnedTowers[tt].Count;
		}
		return total;
	}

	//logic for pressed button
	public TowerDescriptor SelectedDescriptor
	{
		get
		{
			return _selectedDescriptor;
		}
		// Selecting a slot clears every other selection and takes raycast priority so taps reach
		// the grid; null releases priority and unsubscribes.
		set
		{
			List<TowerButton> selectors = new List<TowerButton>();
			//DEVO DISATTIVARE TUTTI I "SELECTED" PRECEDENTI
			foreach(TowerDescriptor td in towerDescriptorInstances)
			{
				if(td != null)
				{	
					if( td != value)
					{	
						
						td.button.SetSelected(false);
						selectors.Add(td.button);
					}
				}
			}
			
			if(value != null)
			{
				value.button.SetSelected(true);
				
				//INIBISCO IL RAYCAST NORMALE ALLA CAMERA DURANTE LA PRESSIONE SU TOWER SLOT
				PriorityToken pt = raycaster.TakePriority(this);
				if (pt != null)
				{
					// Only layer 11 is hit while a slot is held.
					pt.mask = 1 << 11;
				}
				
				// Removed first, so a slot selected while another is still selected subscribes once.
				Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;
				Singleton<UIEventManager>.Instance.dropEvent -= OnDrop;
				Singleton<UIEventManager>.Instance.pointerDownEvent += OnPointerDown;
				Singleton<UIEventManager>.Instance.dropEvent += OnDrop;

				
			}
			else
			{
				if(_selectedDescriptor != null)
				{
					if(!selectors.Contains(_selectedDescriptor.button))
					{
						_selectedDescriptor.button.SetSelected(false);
					}
				}
				//RITORNO LA PRIORITA ALLA CAMERA NORMALE
				raycaster.ReturnPriority(this);
				Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;
				Singleton<UIEventManager>.Instance.dropEvent -= OnDrop;
				
			}
			_selectedDescriptor = value;
		}
	}
	
	public Sequence DeselectTowers()
	{
		Sequence returnSequence = null;
		if(SelectedDescriptor != null)
		{
			//RITORNO LA PRIORITA ALLA CAMERA NORMALE
			raycaster.ReturnPriority(this);
			Singleton<UIEventManager>.Instance.pointerDownEvent -= OnPointerDown;
			Singleton<UIEventManager>.Instance.dropEvent -= OnDrop;
			returnSequence = _selectedDescriptor.button.SetSelected(false);
			_selectedDescriptor = null;
		}
		return returnSequence;
	}

	public void OnStartLevel()
	{
		//INIZIALIZZO I POTENZIAMENTI ACQUISTATI DAL PLAYER 
		if(!buttonsInitialized)
		{
			InitializeButtons();
		}

		foreach(TowerSelector ts in towerSelectors)
		{
			if(ts != null)
			{
				Destroy(ts.gameObject);
			}
		}
	}

	/// <summary>
	/// The level override always wins; otherwise 5 with the slot upgrade, else 4, capped by the
	/// number of unlocked towers.
	/// </summary>
	public int GetMaxSlots()
	{
		int returnSize = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overrideMaxTowerSlots ? Singleton<GameLogic>.Instance.CurrentLevelDescriptor.maxTowerSlots : Singleton<GameLogic>.Instance.profileManager.GetBool(TokenTypes.Upgrade_Tower_Slot) == true ? 5: 4;
		
		returnSize = unlockedTowers.Count < returnSize ? unlockedTowers.Count : returnSize;
		
		if(Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overrideMaxTowerSlots) {
			returnSize = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.maxTowerSlots;
		}
		
		return returnSize;
	}

	/// <summary>
	/// Rebuilds the slot descriptors as children of this object and binds them in button-index
	/// order; extra buttons stay unbound.
	/// </summary>
	public void InitializeButtons()
	{
		destroyedTowers = new List<TowerTypes>();

		//SPAWNO TUTTI I NUOVI PULSANTI 
		while(transform.childCount > 0)
		{
			Transform c = transform.GetChild(0);
			// Detaching first keeps childCount from counting objects whose Destroy is deferred, so
			// the loop ends.
			c.parent = null;
			Destroy(c.gameObject);
		}
	
		if(Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overrideTowers)
		{
			LevelEntry currLevel = Singleton<GameLogic>.Instance.CurrentLevelDescriptor;
			foreach(GameObject tower in currLevel.selectedTowers)
			{
				GameObject instance = Instantiate(tower);
				instance.transform.parent = transform;
			}
			for(int i = 0; i < transform.childCount; ++i)
			{
				// Level-fixed towers are already instances, so they go to selectedTowers and to
				// towerDescriptorInstances, where SelectedDescriptor deselects them.
				TowerDescriptor tdescriptor = transform.GetChild(i).GetComponent<TowerDescriptor>();
				selectedTowers.Add(tdescriptor);
				towerDescriptorInstances.Add(tdescriptor);
			}

			for(int i = 0; i < towerButtons.Count; ++i)
			{
				if(i == selectedTowers.Count)
				{
					break;
				}
				TowerButton tButton = towerButtons[i].GetComponent<TowerButton>();
				selectedTowers[i].button = tButton;

				//ATTIVO IL PANNELLO DEL LUCCHETTO + ATTIVO I BOTTONI DELLE TORRI
				tButton.LockPanel.gameObject.SetActive(true);
			}
		}
		else
		{
			int maxSize = GetMaxSlots();
			
			// When every unlocked tower fits, they are all used without the player choosing.
			if(unlockedTowers.Count <= maxSize)
			{
				foreach(TowerTypes tt in unlockedTowers)
				{
					selectedTowers.Add(Singleton<GameLogic>.Instance.CurrentTowerDescriptorDatabase[(int)tt].GetComponent<TowerDescriptor>());
				}
			}
			else
			{
				foreach(TowerSelector tSelector in towerSelectors)
				{
					selectedTowers.Add(tSelector.descriptorPrefab);
				}
			}
			foreach(TowerDescriptor t in selectedTowers)
			{
				GameObject instance = Instantiate(t.gameObject);
				instance.transform.parent = transform;
				towerDescriptorInstances.Add(instance.GetComponent<TowerDescriptor>());
			}
			for(int i = 0; i < towerButtons.Count; ++i)
			{
				if(i == towerDescriptorInstances.Count)
				{
					break;
				}
				TowerButton tButton = towerButtons[i].GetComponent<TowerButton>();
				towerDescriptorInstances[i].button = tButton;
				
				//ATTIVO IL PANNELLO DEL LUCCHETTO + ATTIVO I BOTTONI DELLE TORRI
				tButton.LockPanel.gameObject.SetActive(true);
			}
		}
		
		buttonsInitialized = true;


	}

	Custom2DRaycaster raycaster;
	bool initialized = false;
	//called on level scene
	public void OnInitLevel(int levelIndex)
	{
		
	
		buttonsInitialized = false;
		


		towerButtons.Clear();

			
		towerSelectors.Clear();
		towerDescriptorInstances.Clear();
		selectedTowers.Clear();
		
		ProfileManager profile = Singleton<GameLogic>.Instance.profileManager;
		unlockedTowers.Clear();
		Array values = Enum.GetValues(typeof(TowerTypes));
		foreach(TowerTypes tt in values)
		{
			if(tt == TowerTypes.None) {
				continue;
			}
			if(profile.GetBool(TokenHandler.GetToken(tt)))
			{
				unlockedTowers.Add(tt);
			}
		}
		
		int sockets = GetMaxSlots();
		
		//SELEZIONO TUTTI I BOTTONI CON TAG TOWERBUTTON IN SCENA 
		GameObject[] allGameObjectWithTag = GameObject.FindGameObjectsWithTag("TowerButton");
		
		foreach(GameObject temp in allGameObjectWithTag)
		{
			TowerButton tb = temp.GetComponent<TowerButton>();
			//QUESTO E' IL FILTRO CHE MI ASSICURA CHE DEVO ATTIVARE SOLO I BOTTONI SPECIALI DOPO AVER COMPRATO L'UPGRADE
			//E IN OGNI CASO NON PIU DI CINQUE NEMMENO CUSTOM
			if(tb.index + 1 > sockets)
			{
				Destroy(tb.gameObject);
			}
			else
			{
				//AGGIUNGO TUTTI I BOTTONI CON TAG TOWERBUTTON ALLA LISTA
				towerButtons.Add(tb.index, tb);
			}
		}
		

		if(unlockedTowers.Count == sockets)
		{
			//ASSOCIO OGNI TORRE A TUTTI I BOTTONI
			for(int i = 0; i < unlockedTowers.Count && i < towerButtons.Count; ++i)
			{ 
				TowerButton tb = towerButtons[i];	
				TowerTypes tt = unlockedTowers[i];
				TowerDescriptor td = Singleton<GameLogic>.Instance.CurrentTowerDescriptorDatabase[(int)tt].GetComponent<TowerDescriptor>();
				tb.GetComponent<Image>().sprite = td.UIIcon;
				tb.GetComponentInChildren<Text>().text = td.price.ToString();
			}
		}

		//SETUP DEL CAMBIAMENTO DI PRIORITA DA CAMERA PRINCIPALE A CAMERA DEI BOTTONI
		raycaster = Camera.main.gameObject.GetComponent<Custom2DRaycaster>();
		
		//ATTIVO TUTTI LE POSIZONI ZOFFSET DELLE RIGHE DELLE TORRI
		rowToZOffset.Clear();
		// Nine rows are prepared; rows outside this range make CalcZOffset throw.
		for(int i = 0; i < 9; ++i)
		{
			rowToZOffset.Add(i, 0f);
		}

		spawnedTowers.Clear();
		foreach(TowerTypes tt in values)
		{
			spawnedTowers[tt] = new List<GameObject>();
		}
		initialized = true;
	}

	/// <summary>
	/// Depth is 10 per row from the top, plus a 0.2 step per tower within a row that wraps at 5.
	/// Example: localPosition.y 2 gives row 2; first tower z -20, next -20.2.
	/// </summary>
	public float CalcZOffset(GameObject tile)
	{
		int row = Mathf.RoundToInt(tile.transform.localPosition.y);
		
		row = 4-row;
		
		
		float zOffset = -rowToZOffset[row] - 10 * row;
		rowToZOffset[row] = (rowToZOffset[row] + 0.2f) % 5;
		
		return zOffset;
	}
	
	//funzione principale di spawn
	public GameObject SpawnTower(TowerTypes towerType, GameObject tile)
	{
		if(!initialized) {
			return null;
		}
		TileTaken tt = tile.GetComponent<TileTaken>();
		
		Vector3 towerPos = new Vector3(tile.transform.position.x, 
			tile.transform.position.y, 
			CalcZOffset(tt.gameObject));
		GameObject towerToSpawn = Singleton<GameLogic>.Instance.CurrentTowerDatabase[(int)towerType];
		//INIZIALIZZO LA TORRE PER IL PLAYER
		tt.tower = Instantiate(towerToSpawn, towerPos, Quaternion.identity);
		
		// In the outro scene or a local-money level, the Coffee Express does not shoot.
		if(SceneManager.GetActiveScene().name == "_OUTRO" || Singleton<GameLogic>.Instance.CurrentLevelDescriptor.localMoney)
		{
			if(towerType == TowerTypes.Coffee_Express)
			{
				tt.tower.GetComponentInChildren<TowerShoot>().enabled = false;
			}
		}

		// Spawns without a selected slot, such as respawns, are not counted.
		if(SelectedDescriptor != null)
		{
			spawnedTowers[SelectedDescriptor.towerType].Add(tt.tower);
		}


		tt.tower.GetComponent<TowerTile>().currentTile = tt;
		
		tt.isTaken = true;

		if(towerSpawnEvent != null)
		{
			towerSpawnEvent(tt.tower.GetComponent<TowerStats>());
		}

		return tt.tower;
	}
	
	void RestoreTower()
	{
		_selectedTower = null;
		_selectedDescriptor = null;
	}

	//this is called when a tower is being inserted
	public void UIHandler(object caller, PointerEventData eventData)
	{
		//CHIAMA QUESTO METODO TOWER_MANAGER IN SCENA LEVEL
		
		Debug.Log(caller + " on pointer down");
		ISelectable tile = caller as ISelectable;
		if(tile != null)
		{
			//DEVO SPECIFICARE QUESTA TORRE DA CUI DEVE SPAWNARE LA TORRE + LA POSIZIONE IN CUI SPAWNARE
			GameObject selectionTarget = tile.SelectionTarget;
			
			// A tap or drop on a tile does nothing without a selected slot.
			if(SelectedDescriptor == null)
			{
				return;
			}
		
			//IN CASO IN CUI LA TORRE SIA PREMUTA POSSO SOLO DIRE DI SOVRAPPORLA
			//E IN QUESTO CASO HO BISOGNO DELLA POSIZIONE IN CUI QUESTA TORRE DEVE ESSERE PIAZZATA
			if(SelectedDescriptor.Available)
			{
				TileTaken tt = selectionTarget.GetComponent<TileTaken>();
				// An occupied tile cancels the selection without charging.
				if(tt.isTaken)
				{
					SelectedDescriptor = null;
					return;
				}
		
				SpawnTower(SelectedDescriptor.PopTower(), selectionTarget);
			}
		}
		
		// Any other tap or drop, including one while cooling down, drops the selection.
		SelectedDescriptor = null;
	}

	void OnPointerDown(object caller, PointerEventData eventData)
	{
		UIHandler(caller, eventData);
	}

	void OnDrop(object caller, PointerEventData eventData)
	{
		UIHandler(caller, eventData);
	}

	public void Pause()
	{
		
	}
	public void Resume()
	{
		
	}

	public void OnTowerPressed(object caller, PointerEventData eventData)
	{
	}

	/// <summary>
	/// Slots fill in button-index order; the next free one is at the current selector count.
	/// </summary>
	public TowerButton GetFirstFreeSlot()
	{
		if(towerSelectors.Count >= towerButtons.Count)
		{
			return null;
		}
		else if(towerButtons.Count > 0)
		{
			return towerButtons[towerSelectors.Count];
		}
		return null;
	}

	public void RaiseTowerSelectedEvent()
	{
		if(towerSelectors.Count >= towerButtons.Count && towersSelectedEvent != null)
		{
			towersSelectedEvent();
		}
	}

	public void SelectTower(TowerSelector towerSelector)
	{
		towerSelectors.Add(towerSelector);

	}
	/// <summary>
	/// Repacks selectors into the lowest slots after one is removed, so no gap is left.
	/// </summary>
	void RemapSelectors()
	{
		//SALVO TUTTI I SELECTOR ATTIVI
		List<TowerSelector> currentSelectors = new List<TowerSelector>(towerSelectors);
		towerSelectors.Clear();
		//RIMUOVO TUTTI I SELECTORS
		foreach(TowerButton button in towerButtons.Values)
		{
			button.RestoreEmptySprite();
		}
		//ASSOCIO I SELECTORS ESISTENTI AI BUTTONS E LI RIMETTO NELLA LISTA
		foreach(TowerSelector selector in currentSelectors)
		{
			TowerButton firstFree = GetFirstFreeSlot();
			selector.selected = firstFree;
			selector.MoveTo(firstFree.transform.position, delegate {
				return;
			},
			delegate{
				return;
			});
			towerSelectors.Add(selector);
		}
	}

	public void DeselectTower(TowerSelector towerSelector)
	{
		towerSelectors.Remove(towerSelector);
		RemapSelectors();
		
		if(towersDeselectedEvent != null)
		{
			towersDeselectedEvent();
		}
	}

	/// <summary>
	/// Without TowerStats there is no tower type, so nothing is counted and no death event is raised.
	/// </summary>
	public void OnTowerDestroyed(object caller)
	{
		MonoBehaviour monoBehaviour = caller as MonoBehaviour;
		TowerStats towerStats = monoBehaviour.GetComponent<TowerStats>();

		if(towerStats != null)
		{
			destroyedTowers.Add(towerStats.towerType);
		}

		if(towerStats != null && towerDeathEvent != null)
		{
			towerDeathEvent(towerStats.towerType);
		}
	}

	public bool IsCoffeExpressSelected()
	{
		foreach(TowerSelector ts in towerSelectors)
		{
			if(ts.descriptorPrefab.towerType == TowerTypes.Coffee_Express)
			{
				return true;
			}
		}
		return false;
	}

	public delegate void TowerSelectionHandler();

	public delegate void TowerEventHandler(TowerTypes towerType);

	public delegate void TowerSpawnEventHandler(TowerStats ts);
}
