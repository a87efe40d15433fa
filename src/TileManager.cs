using UnityEngine;

/// <summary>
/// The level's tile grid: the children of Tiles, each at local position (column, row) with a
/// Collider2D covering the tile.
/// </summary>
public class TileManager : MonoBehaviour
{
    public GameObject Tiles;

    void Awake()
    {
        if (Tiles == null)
            Tiles = gameObject;
    }

    /// <summary>
    /// Null when the grid has no tile there.
    /// </summary>
    public Transform GetTile(int row, int column)
    {
        Transform tiles = Tiles.transform;
        for (int i = 0; i < tiles.childCount; i++)
        {
            Transform tile = tiles.GetChild(i);
            if (Mathf.RoundToInt(tile.localPosition.x) == column && Mathf.RoundToInt(tile.localPosition.y) == row)
                return tile;
        }
        return null;
    }

    public Vector3 GetTileSize()
    {
        return Tiles.transform.GetChild(0).GetComponent<Collider2D>().bounds.size;
    }

    /// <summary>
    /// x is the left edge of the leftmost tile, y the right edge of the rightmost one.
    /// </summary>
    public Vector2 GetHorizontalLimits()
    {
        Transform tiles = Tiles.transform;
        Vector2 limits = new Vector2(float.MaxValue, float.MinValue);
        for (int i = 0; i < tiles.childCount; i++)
        {
            Bounds b = tiles.GetChild(i).GetComponent<Collider2D>().bounds;
            limits.x = Mathf.Min(limits.x, b.min.x);
            limits.y = Mathf.Max(limits.y, b.max.x);
        }
        return limits;
    }
}
