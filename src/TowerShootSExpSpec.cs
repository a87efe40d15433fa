/*
 * Fires each shot at a random point in the tower's own row. The point runs from the centre of the
 * tower's tile to the centre of the farthest existing tile up to four columns ahead, with a random
 * vertical offset inside the tile height. Whatever collider lies under that point becomes the
 * engage target. The projectile index then advances cyclically, events are raised and the current
 * target is cleared.
 */
using UnityEngine;

public class TowerShootSExpSpec : TowerShoot
{
    public override void CreateProjectiles()
    {
        // No queued shots means no projectile.
        if (_shootCount == 0)
            return;

        Transform currentTile = GetComponentInParent<TowerTile>().currentTile.transform;
        // The tile's local position gives its column and row, truncated to int.
        int tileColumn = (int)currentTile.localPosition.x;
        int tileRow = (int)currentTile.localPosition.y;
        Transform oriTile= Singleton<GameLogic>.Instance.tileManager.GetTile(tileRow, tileColumn);


        Transform endTile = null;
        Vector3 tileSize = Singleton<GameLogic>.Instance.tileManager.GetTileSize();

        // With the tile at x 0 and width 1, lower is 0.5 and upper defaults to 1 if no tile ahead
        // exists.
        float lowerLimit = oriTile.position.x + tileSize.x/2;
        float upperLimit = oriTile.position.x + tileSize.x;
        // Counts down from four columns ahead, so the farthest existing tile wins. If +4 is
        // missing and +3 exists, upper becomes the centre of +3.
        for (int i =4; i > 0; i-- )
        {
            endTile = Singleton<GameLogic>.Instance.tileManager.GetTile(tileRow, tileColumn + i);
            if (endTile!=null)
            {
                upperLimit = endTile.position.x + tileSize.x/2;
                break;
            }
        }
        
        
        float x = Random.Range(lowerLimit, upperLimit);

        float yOffset = Random.Range(-tileSize.y / 2, tileSize.y / 2);
        float y = oriTile.position.y + yOffset;

        Transform end = null;
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(x, y), Vector2.zero, 0, 2048);

        if (hit.collider != null)
        {
            end = hit.transform;
        }


        // Post-increment, then wrap. With two projectiles the index runs 0, 1, 0.
        GameObject go = Instantiate(projectiles[currentProjectileIndex++], transform.position, Quaternion.identity);
        currentProjectileIndex %= projectiles.Length;

        RaiseProjectileCreatedEvent(go);
        Engageable engageable = go.GetComponent<Engageable>();

        // The projectile gets the hit object and the random point, with z taken from that object.
        engageable.Engage(end.gameObject, new Vector3(x, y, end.position.z));


        RaiseShootEvent();

        CurrentTarget = null;
    }
}
