/*
 * Drives a boss through scripted steps and health stages, then picks weighted random actions.
 * Start gathers the move, idle, throw and named gun components and subscribes to their start and
 * stop events, so whichever state starts is recorded as the current state. Each SetNextState call
 * does one of three things, in order: it consumes one pre-stage step, or it advances the health
 * stage when health is below the stage threshold, or it rolls the stage's chances to move, idle,
 * throw, shoot or fall. After SetDeath, SetNextState does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StageEntry
{
	public string stageName;
	public int healthTreshold;
	public float moveChance;
	public float idleChance;
	public float throwChance;
	public float shootChance;
	public float fallChance;
	public float walkLeft;
	public float walkRight;
	public float walkUp;
	public float walkDown;
	public float gun0chance;
	public float gun1chance;
	public float gun2chance;
	public float gun3chance;
	public float gun4chance;
}

[System.Serializable]
public class PreStageEntry
{
	public BossState state;
	public int tileRow;
	public int tileColumn;
	public int idleIdx;
}


public class BossLogic : Pausable
{
	public delegate void EventHandler(Object caller);

	#region Private Members
	private EnemyBossMove _moveComponent;
	private BossIdle idleComponent;
	private Health healthComponent;
	private BossJukeboxThrow throwComponent;
	private BossJukeboxFall fallComponent;
	private BossJukeboxShoot[] shootComponents;
	private BossJukeboxShoot currentShootComponent;

	/// <summary>
	/// Working copy of preStageLogic that SetNextState empties from the front, one entry per call.
	/// </summary>
	private List<PreStageEntry> _preStageLogic = new List<PreStageEntry>();

	private int throw_trg = Animator.StringToHash("StartThrowing");
	private int changeToB_trg = Animator.StringToHash("ChangeToB");
	private int changeToC_trg = Animator.StringToHash("ChangeToC");
	private int changeToD_trg = Animator.StringToHash("ChangeToD");
	protected int changeToDeath_trg = Animator.StringToHash("ChangeToDeath");

	public BossHealthState currentHealthState;
	#endregion


	#region Public Members
	public PreStageEntry[] preStageLogic;
	public StageEntry[] stageLogic;

	public EnemyBossMove moveComponent 
	{
		get { return _moveComponent; }
	}

	public BossJukeboxFall FallComponent
	{
		get { return fallComponent; }
	}	

	public BossJukeboxShoot CurrentShootComponent
	{
		get { return currentShootComponent; }
		set { currentShootComponent = value; }
	}


	private StageEntry currentStageLogic;
	public StageEntry CurrentStageLogic
	{
		get { return currentStageLogic; }
		set { currentStageLogic = value; }
	}

	/// <summary>
	/// Changed only through CurrentState, from OnStateStart or set to None when no tower is found.
	/// </summary>
	private BossState currentState;
	private BossState previousState;
	public BossState CurrentState
	{
		get { return currentState; }
		private set 
		{ 
			// Records the previous state.
			previousState = currentState;
			currentState = value;
		}
	}


	protected bool isDead = false;
	public event EventHandler deathEvent;
	private int currentStage = 0;
	#endregion


	#region MonoBehaviour Methods
	void Start ()
	{
		isDead = false;
		currentStage = 0;

		_moveComponent = GetComponent<EnemyBossMove>();
		idleComponent = GetComponent<BossIdle>();
		healthComponent = GetComponent<EnemyHealth>();
		throwComponent = GetComponentInChildren<BossJukeboxThrow>();
		BossJukeboxShoot[] _shootComponents = GetComponentsInChildren<BossJukeboxShoot>();


		for (int i = 0; i < preStageLogic.Length; ++i)
		{
			_preStageLogic.Add(preStageLogic[i]);
		}

		// Slots are fixed by child name gun0 to gun4, matching the gunNchance weights; children
		// with other names are ignored, and every slot is subscribed below, so each name must
		// exist among the children.
		shootComponents = new BossJukeboxShoot[5];
		foreach (BossJukeboxShoot component in _shootComponents)
		{
			switch (component.name)
			{
				case "gun0":	shootComponents[0] = component; break;	
				case "gun1":	shootComponents[1] = component; break;
				case "gun2":	shootComponents[2] = component; break;
				case "gun3":	shootComponents[3] = component; break;
				case "gun4":	shootComponents[4] = component; break;
			}
		}
		fallComponent = GetComponentInChildren<BossJukeboxFall>();


		for (int i = 0; i < shootComponents.Length; ++i)
		{
			shootComponents[i].stateStartEvent += OnStateStart;
			shootComponents[i].stateStopEvent += OnStateStop;
		}

		_moveComponent.stateStartEvent += OnStateStart;
		_moveComponent.stateStopEvent += OnStateStop;

		idleComponent.stateStartEvent += OnStateStart;
		idleComponent.stateStopEvent += OnStateStop;

		throwComponent.stateStartEvent += OnStateStart;
		throwComponent.stateStopEvent += OnStateStop;
	}

	void Update()
	{
		if (paused)
		{
			return;
		}

	}
	#endregion


	#region BossStateCaller Methods
	/// <summary>
	/// Shared handler for all subscribed components; the caller must implement IBossState, and its
	/// state becomes CurrentState.
	/// </summary>
	public void OnStateStart(object caller)
	{
		CurrentState = ((IBossState)caller).state;
	}

	public void OnStateStop(object caller)
	{
	}
	#endregion


	#region BossLogic Methods
	public virtual void SetDeath()
	{
		RaiseDeathEvent();
		GetComponent<StateMachine>().SetTrigger(changeToDeath_trg);
		isDead = true;
		
		return;
	}

	protected void RaiseDeathEvent()
	{
		if (deathEvent != null)
		{
			deathEvent(this);
			// Clearing the event after invoking it makes the handlers run at most once, even if
			// death is raised again.
			deathEvent = null;
		}		
	}


	public virtual void SetNextState()
	{
		if (isDead)
		{
			return;
		}


		// Scripted steps take priority until the list is empty; health thresholds are not checked
		// meanwhile.
		if (_preStageLogic.Count > 0)
		{
			PreStageEntry storyStep = _preStageLogic[0];

			if (storyStep.state == BossState.Move)
			{
				Transform destTile = Singleton<GameLogic>.Instance.tileManager.GetTile(storyStep.tileRow, storyStep.tileColumn);
				_moveComponent.SetDestination(destTile);
			}
			else if (storyStep.state == BossState.Idle)
			{
				idleComponent.SetIdle(storyStep.idleIdx);
			}

			_preStageLogic.RemoveAt(0);
			return;
		}


		// Stages 0 to 2 fire the change trigger to B, C or D and advance currentStage, and stage 3
		// or later means death; no action is chosen on that call. For example, with thresholds
		// 300, 200, 100, a health of 250 at stage 0 switches to B and stage 1, and the next call
		// checks 200. stageLogic needs an entry for each index currentStage reaches.
		if (healthComponent.CurrentHealth < stageLogic[currentStage].healthTreshold)
		{
			int changeTrg = 0;

			switch (currentStage)
			{
				case 0:
				changeTrg = changeToB_trg;
				currentHealthState = BossHealthState.B;
				break;
				
				case 1:
				changeTrg = changeToC_trg;
				currentHealthState = BossHealthState.C;
				break;

				case 2:
				changeTrg = changeToD_trg;
				currentHealthState = BossHealthState.D;
				break;

				default:
				SetDeath();
				return;
			}

			if (changeTrg != 0)
			{
				GetComponent<StateMachine>().SetTrigger(changeTrg);
			}
			
			++currentStage;
			return;
		}


		StageEntry currentLogic = stageLogic[currentStage];
		CurrentStageLogic = currentLogic;

		float rand = Random.Range(0f, 1f);

		// Fall cannot follow itself: its weight drops to 0 while the current state is Fall.
		float fallChance = (currentState == BossState.Fall)? 0f : currentLogic.fallChance;

		float scoreSum = currentLogic.moveChance + currentLogic.idleChance + currentLogic.throwChance + currentLogic.shootChance + fallChance;
		// rand now spreads over 0 to scoreSum, so each action's chance is its weight over the sum.
		rand *= scoreSum;

		float chance = 0f;
		// Bands are cumulative: each test adds its weight to chance before comparing. A band whose
		// state is already current is skipped but still counted, so its roll passes to the next
		// band that accepts it, ending at fall, which has no such check. Example with weights move
		// 0.2, idle 0.3, throw 0.1, shoot 0.4 and current state Idle: a roll of 0.45 is under
		// idle's limit 0.5 but starts a throw, since 0.45 < 0.6.
		if (rand < (chance += currentLogic.moveChance))
		{
			_moveComponent.SetDestination();
		}
		else if (rand < (chance += currentLogic.idleChance) && currentState != BossState.Idle)
		{
			idleComponent.SetIdle();
		}
		else if (rand < (chance += currentLogic.throwChance) && currentState != BossState.Throw)
		{
			// If no Tower-tagged object is found, the state becomes None and nothing starts.
			GameObject alivePlayer = Helpers.FindGameObjectWithTag(Tags.Tower);
			if (alivePlayer == null)
			{
				CurrentState = BossState.None;
				return;
			}

			// The trigger is set before ResetShootCount, which resets it again if it finds no
			// target.
			GetComponent<StateMachine>().SetTrigger(throw_trg);
			throwComponent.ResetShootCount();
		}
		else if (rand < (chance += currentLogic.shootChance) && currentState != BossState.Shoot)
		{
			// Gun choice uses the same cumulative weighting; if no band matches, for example when
			// all gun weights are 0, CurrentShootComponent keeps its earlier value.
			float rand2 = Random.Range(0f, 1f);
			float scoreSum2 = currentStageLogic.gun0chance + currentStageLogic.gun1chance + currentStageLogic.gun2chance + currentStageLogic.gun3chance + currentStageLogic.gun4chance;
			rand2 *= scoreSum2;

			float chance2 = 0f;
			if (rand2 < (chance2 += currentStageLogic.gun0chance))
			{
				CurrentShootComponent = shootComponents[0];
			}
			else if (rand2 < (chance2 += currentStageLogic.gun1chance))
			{
				CurrentShootComponent = shootComponents[1];
			}
			else if (rand2 < (chance2 += currentStageLogic.gun2chance))
			{
				CurrentShootComponent = shootComponents[2];
			}
			else if (rand2 < (chance2 += currentStageLogic.gun3chance))
			{
				CurrentShootComponent = shootComponents[3];
			}
			else if (rand2 < (chance2 += currentStageLogic.gun4chance))
			{
				CurrentShootComponent = shootComponents[4];
			}

			CurrentShootComponent.ResetShootCount();
		}
		else if (rand < (chance += fallChance))
		{
			_moveComponent.SetDestination(null, true);
		}
	}
	#endregion
}
