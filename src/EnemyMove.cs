using UnityEngine;

/// <summary>
/// Walks the enemy along its row toward the house (leftwards) at movementSpeed times its move
/// modifiers, and writes the column it has reached into EnemyStats. Touching the House-tagged
/// trigger loses the level. A dying enemy leaves to the right instead.
/// </summary>
public class EnemyMove : Pausable
{
    public float movementSpeed;

    /// <summary>
    /// Turned off and on by attacks, shots, kicks and death states.
    /// </summary>
    public bool canMove = true;

    EnemyStats stats;
    bool leaving;

    void Start()
    {
        stats = GetComponent<EnemyStats>();
    }

    void Update()
    {
        if (paused || !canMove)
            return;

        Vector3 direction = leaving ? Vector3.right : Vector3.left;
        transform.position += direction * movementSpeed * stats.moveModifier.MultiplyValue * Time.deltaTime;

        if (!leaving)
        {
            // Column 0 begins at the right limit of the tiles; each tile width walked adds one.
            TileManager tiles = Singleton<GameLogic>.Instance.tileManager;
            stats.currentColumn = (int)((tiles.GetHorizontalLimits().y - transform.position.x) / tiles.GetTileSize().x);
        }
    }

    /// <summary>
    /// Called by EnemyDeath: from now on the enemy walks away to the right.
    /// </summary>
    public void Leave()
    {
        leaving = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == Tags.House.ToString())
            Singleton<GameLogic>.Instance.looseGame.Loose();
    }
}
