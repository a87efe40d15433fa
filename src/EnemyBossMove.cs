/*
 * Walks a boss between grid tiles and drives its move animations. Start keeps the tiles that carry
 * TileTaken, lie at or under maxColumnIndex and have a local y of at most 3. SetDestination picks
 * a target, sets the direction, fires a move trigger and stateStartEvent. Update moves toward the
 * target only after OnMoveLoopStarted has been called. Within half a tile, CheckDistance fires
 * either a stop or a pending fall, and once the target is reached or passed EndMove fires and the
 * boss goes idle. BlockFall cancels a pending fall and redirects the boss left.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBossMove : Pausable, IBossState {

	public delegate void StateHandler(object caller);

	public float moveSpeed;

	/// <summary>
	/// Tiles in columns beyond this index are never destinations.
	/// </summary>
	public int maxColumnIndex;
	private List<Transform> tiles = new List<Transform>();
	
	private Vector2 direction;

	/// <summary>
	/// Null means no move is in progress, and Update does nothing.
	/// </summary>
	private Transform currentDestination;
	/// <summary>
	/// ForceFall is set by a fall request and consumed by CheckDistance on a leftward move;
	/// ForceNoFall from BlockFall is cleared to None there instead.
	/// </summary>
	private FallFlags forceFall;
	
	/// <summary>
	/// Zero at each SetDestination; SlowDown makes it negative.
	/// </summary>
	private float accel;

	public event StateHandler stateStartEvent;
	public event StateHandler stateStopEvent;

	private int moveLeftTrg = Animator.StringToHash("StartMovingLeft");
	private int moveRightTrg = Animator.StringToHash("StartMovingRight");
	private int moveUpTrg = Animator.StringToHash("StartMovingUp");
	private int moveDownTrg = Animator.StringToHash("StartMovingDown");
	private int stopTrg = Animator.StringToHash("StopMoving");
	private int endTrg = Animator.StringToHash("EndMove");
	private int fall_trg = Animator.StringToHash("StartFalling");

	StateMachine sm;

	/// <summary>
	/// Ensures the stop or fall trigger fires only once per move; it is reset when the destination
	/// is reached.
	/// </summary>
	bool stopped;

	bool moveLoopStarted;

	private BossState _state;

	/// <summary>
	/// Acts only while a fall is pending. Of the left tiles on the boss's row, the one with the
	/// largest world x, the nearest, becomes the new target; with none, EndMove is fired.
	/// </summary>
	public void BlockFall () {
		if (forceFall == FallFlags.ForceFall) {
			forceFall = FallFlags.ForceNoFall;
			
			List<Transform> tl = GetLeftTiles(GetClosestTile(), false);
			
			// Pick first tile closes to us, move there instead.
			Transform availTile = (tl.Count > 0) ? tl[0] : null;
			foreach (Transform t in tl) {
				if (t.position.x > availTile.position.x) {
					availTile = t;
				}
			}
			currentDestination = availTile;
			
			// If current destination is zero at this point, just stop the boss.
			if (currentDestination == null)
				sm.SetTrigger(endTrg);
		}
	}



    // Use this for initialization
    private void Start () 
	{
		// Rows above local y 3 and columns past maxColumnIndex are skipped.
		for (int i = 0; i < Singleton<GameLogic>.Instance.tileManager.Tiles.transform.childCount; i++) 
		{
			Transform child = Singleton<GameLogic>.Instance.tileManager.Tiles.transform.GetChild(i);
			TileTaken tt = child.GetComponent<TileTaken>();
			
			if (tt == null || tt.columnIndex > maxColumnIndex || child.localPosition.y > 3)
				continue;
			
			tiles.Add(child);
		}
		
		sm = GetComponent<StateMachine>();
	}

	// Update is called once per frame
	private void Update () {
		if (paused)
			return;

		if (currentDestination == null)
			return;
		if (!moveLoopStarted)
			return;
		
		// Signed distance left along the travel direction; it drops to zero or below once the boss
		// reaches or passes the target.
		float dist = Vector2.Dot(currentDestination.position - transform.position, direction);
		
		if (dist > 0) {
			// Step is speed times dt plus half accel times dt squared; with moveSpeed 2 and dt
			// 0.02 and no accel it is 0.04 units. A step that would overshoot snaps to the target,
			// keeping z, so the next frame sees zero and ends the move.
			Vector2 currVelocity = direction * moveSpeed * Time.deltaTime + direction * accel * Time.deltaTime * Time.deltaTime * 0.5f;
			if (currVelocity.magnitude < dist) {
				transform.position += (Vector3) currVelocity;
			} else {
				transform.position = new Vector3(currentDestination.position.x, currentDestination.position.y, transform.position.z);
			}
			
			CheckDistance();
		}
		else {
			currentDestination = null;
			moveLoopStarted = false;
			stopped = false;
			sm.SetTrigger(endTrg);
		}
	}

	public void OnMoveLoopStarted () {
		moveLoopStarted = true;
	}
	
	/// <summary>
	/// accel = -2d/t²; for 3 units and 1.5 seconds that is about -2.67. Update applies it as the
	/// fixed term shown there.
	/// </summary>
	public void SlowDown (float timeLeft) {
		if (currentDestination != null) {
			Vector2 diff = currentDestination.position - transform.position;
			
			float decelTime = timeLeft;
			accel = -2f * diff.magnitude / (decelTime * decelTime);
		}
	}
	
	public Transform GetClosestTile () {
		// A zero-length ray detects the layer 11 collider under the boss's position.
		RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.zero, 0, 1 << 11);
		
		if (hit.collider != null) {
			return hit.transform;
		}
		
		return null;
	}
	
	public void CheckDistance () {
		
		float dist = Vector2.Dot(currentDestination.position - transform.position, direction);
		
		// Nothing happens while more than half a tile width remains.
		if (dist > 0.5f * Singleton<GameLogic>.Instance.tileManager.GetTileSize().x) {
			return;
		}
			
		if (!stopped) {
			// Only a move that is mostly leftward can turn into a fall.
			if (direction.x < -0.5f) {
				// Check if available to fall.
				BossLogic bl = GetComponent<BossLogic>();
				
				if (bl.CurrentStageLogic != null) {
					if (forceFall != FallFlags.ForceNoFall) {
						
						if (forceFall == FallFlags.ForceFall) {
							bl.FallComponent.StopAlarm();
							forceFall = FallFlags.None;
							sm.SetTrigger(fall_trg);
							stopped = true;
							return;
						}
					} else {
						forceFall = FallFlags.None;
					}
				}
			}
            sm.SetTrigger(stopTrg);
			stopped = true;
		}
	}
	
	/// <summary>
	/// Returns tiles on the same row to the left, compared by local position. With fall set, only
	/// the one with the smallest world x, the leftmost, is kept.
	/// </summary>
	public List<Transform> GetLeftTiles (Transform tile, bool fall) {

		List<Transform> vertTiles = new List<Transform>();
		
		foreach (Transform t in tiles) {
			if (t == tile)
				continue;
			
			if (t.localPosition.x < tile.localPosition.x) {
				
				if (Mathf.Approximately(t.localPosition.y - tile.localPosition.y, 0)) {
					
					
					
					if (fall) {
						if (vertTiles.Count > 0) {
							if (vertTiles[0].position.x < t.position.x) {
								continue;
							}
						}
						vertTiles.Clear();
					}
					
					vertTiles.Add(t);
				}
			}
		}
		
		return vertTiles;
	}
	
	public List<Transform> GetRightTiles (Transform tile) {
		List<Transform> vertTiles = new List<Transform>();
		
		foreach (Transform t in tiles) {
			if (t == tile)
				continue;
			
			if (t.localPosition.x > tile.localPosition.x) {
				
				if (Mathf.Approximately(t.localPosition.y - tile.localPosition.y, 0)) {
					vertTiles.Add(t);
				}
			}
		}
		
		return vertTiles;
	}
	
	private List<Transform> GetUpTiles (Transform tile) {
		List<Transform> horzTiles = new List<Transform>();
		
		foreach (Transform t in tiles) {
			if (t == tile)
				continue;
			
			if (Mathf.Approximately(t.localPosition.x - tile.localPosition.x, 0)) {
				
				if (t.localPosition.y > tile.localPosition.y) {
					horzTiles.Add(t);
				}
			}
		}
		
		return horzTiles;
	}
	
	private List<Transform> GetDownTiles (Transform tile) {
		List<Transform> horzTiles = new List<Transform>();
		
		foreach (Transform t in tiles) {
			if (t == tile)
				continue;
			
			if (Mathf.Approximately(t.localPosition.x - tile.localPosition.x, 0)) {
				
				if (t.localPosition.y < tile.localPosition.y) {
					horzTiles.Add(t);
				}
			}
		}
		
		return horzTiles;
	}
	
	private List<Transform> GetHorzVertTiles (Transform tile) {
		List<Transform> horzVertTiles = new List<Transform>();
		
		foreach (Transform t in tiles) {
			if (t == tile)
				continue;
			
			if (Mathf.Approximately(t.localPosition.x - tile.localPosition.x, 0) ||
			    Mathf.Approximately(t.localPosition.y - tile.localPosition.y, 0)) {
				horzVertTiles.Add(t);
			}
		}
		
		return horzVertTiles;
	}
	
	public void SetDestination (Transform destTile = null, bool fall = false) {
		accel = 0f;
		int moveAnimFlag = moveLeftTrg;
		
		if (destTile == null) {
			Transform closestTile = GetClosestTile();
			
			List<Transform> availTiles = null;
			StageEntry entry = GetComponent<BossLogic>().CurrentStageLogic;
			// Weighted pick: with down 1, left 2, right 1, up 0, the sum is 4; a roll of 0.5
			// scales to 2, passes down (1), and lands in left (up to 3).
			float probSum = entry.walkDown + entry.walkLeft + entry.walkRight + entry.walkUp;
			
			if (fall) {
				forceFall = FallFlags.ForceFall;
				availTiles = GetLeftTiles(closestTile, true);
			}
			
			// Any reroll clears the fall request. A roll that matches no branch, or a direction
			// with no tiles, leaves the list empty and rolls again.
			while (availTiles == null || availTiles.Count == 0) {
				forceFall = FallFlags.None;
				float rand = Random.Range(0f, 1f);
				rand *= probSum;
				
				float sum = 0;
				
				if (rand < (sum += entry.walkDown)) {
					availTiles = GetDownTiles(closestTile);
					moveAnimFlag = moveDownTrg;
				} else if (rand < (sum += entry.walkLeft)) {
					availTiles = GetLeftTiles(closestTile, false);
					moveAnimFlag = moveLeftTrg;

					// When the left is blocked, the move goes right instead.
					if (availTiles == null || availTiles.Count == 0)
					{
						
						availTiles = GetRightTiles(closestTile);
						moveAnimFlag = moveRightTrg;
					}
				} else if (rand < (sum += entry.walkRight)) {
					availTiles = GetRightTiles(closestTile);
					moveAnimFlag = moveRightTrg;
				} else if (rand < (sum += entry.walkUp)) {
					availTiles = GetUpTiles(closestTile);
					moveAnimFlag = moveUpTrg;
				}
			}
			
			int destIndex = Random.Range(0, availTiles.Count);
			currentDestination = availTiles[destIndex];
			
		} else {
			currentDestination = destTile;
		}
		
		direction = (currentDestination.position - transform.position);
		direction.Normalize();

		// For a given tile the animation follows the angle in 90° sectors around the axes.
		// Straight down is -π/2, shifted to 3π/2, which falls in the down sector.
		if (destTile != null) {
			
			float angle = Mathf.Atan2(direction.y, direction.x);
			
			while (angle < 0f) {
				angle += 2f * Mathf.PI;
			}
			
			if (angle < Mathf.PI / 4f) {
				moveAnimFlag = moveRightTrg;
			} else if (angle < 3 * Mathf.PI / 4) {
				moveAnimFlag = moveUpTrg;
			} else if (angle < 5 * Mathf.PI / 4) {
				moveAnimFlag = moveLeftTrg;
			} else if (angle < 7 * Mathf.PI / 4) {
				moveAnimFlag = moveDownTrg;
			} else {
				moveAnimFlag = moveRightTrg;
			}
		}

		// The fall alarm is raised only for a leftward fall request.
		if (moveAnimFlag == moveLeftTrg && fall) {
			GetComponent<BossLogic>().FallComponent.CreateAlarm();
		}
		
		// The state is reported as falling only while the requested fall stands; a reroll drops it.
		_state = (fall && forceFall == FallFlags.ForceFall) ? BossState.Fall : BossState.Move;
		
		sm.SetTrigger(moveAnimFlag);
		
		if (stateStartEvent != null)
			stateStartEvent(this);
	}
	
	public BossState state {
		get {
			return _state;
		}
	}
}
