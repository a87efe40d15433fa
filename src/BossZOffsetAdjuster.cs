/*
 * On entering a tile trigger, sets the parent's z from the tile row: row 2 gives -19.
 */
using UnityEngine;

public class BossZOffsetAdjuster : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == Tags.Tile.ToString())
		{
			int row = Mathf.RoundToInt(col.transform.localPosition.y);
			Vector3 position = transform.parent.position;
			position.z = (row - 4 + 0.1f) * 10f;
			transform.parent.position = position;
		}
	}
}
