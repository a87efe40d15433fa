/*
 * A boss variant whose death waits for a final move. SetDeath walks toward a tile chosen from
 * those to its right and marks the boss dead. The next SetNextState raises the death event and the
 * death trigger once.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossLogic2 : BossLogic
{
	private bool isDestroyed = false;

	public override void SetNextState()
	{
		if (isDestroyed)
		{
			return;
		}

		if (isDead)
		{
			RaiseDeathEvent();
			GetComponent<StateMachine>().SetTrigger(changeToDeath_trg);

			isDestroyed = true;
		}

		base.SetNextState();
	}

	public override void SetDeath()
	{
		Transform currentTile = moveComponent.GetClosestTile();
		List<Transform> rightTiles = moveComponent.GetRightTiles(currentTile);

		Transform rightTile = currentTile;
		Transform leftTile = currentTile;
		// Keeps the rightmost tile and, in leftTile, the rightmost one it displaced; tiles at x 1,
		// 2, 3 give 3 and 2.
		foreach (Transform tile in rightTiles)
		{
			if (tile.position.x > rightTile.position.x)
			{
				leftTile = rightTile;
				rightTile = tile;
			}
		}

		if (rightTiles.Count == 0)
		{
			List<Transform> leftTiles = moveComponent.GetLeftTiles(currentTile, false);
			rightTile = leftTiles[0];
			foreach (Transform tile in leftTiles)
			{
				if (tile.position.x > rightTile.position.x)
				{
					rightTile = tile;
				}
			}
			moveComponent.SetDestination(rightTile);
		}
		else if (rightTiles.Count == 1)
		{
			// With a single tile to the right there is no move, so death is raised at once.
			isDead = true;
			SetNextState();			
		}
		else if (rightTiles.Count > 1)
		{
			moveComponent.SetDestination(leftTile);
		}

		isDead = true;
	}
}
