/*
 * Drops an anvil projectile so it lands where the target enemy will be. It starts at the enemy's
 * position, and the fall time is the projectile's vertical offset divided by its speed. The
 * distance the enemy covers in that time shifts both the spawn offset and the aim point toward -x.
 * For example, offset y 5 and speed 10 give 0.5 s, and an enemy speed of 2 with modifier 0.5 gives
 * a lead of 0.5 units.
 */
using UnityEngine;

public class PowerupAnvilSpawner : Powerup
{
    public GameObject anvilPrefab;
    public bool hitTile;

    public override bool Engage(GameObject go, Vector3 targetPos)
    {
        base.Engage(go, targetPos);

        GameObject g = Instantiate(anvilPrefab);
        g.transform.position = go.transform.position;

        var projectile = g.GetComponent<Projectile>();

        //to make sure that Anvil catches the enemy
        float anvilOffset = projectile.initialPositionOffset.y;
        float anvilSpeed = projectile.movementSpeed;
        float timeToCatchEnemy = anvilOffset / anvilSpeed;

        // The enemy's effective speed is its base speed times the current move modifier, so slowed
        // enemies get a shorter lead.
        float enemySpeed=go.GetComponent<EnemyMove>().movementSpeed * go.GetComponent<EnemyStats>().moveModifier.MultiplyValue;
        float distanceToBeCovered = enemySpeed * timeToCatchEnemy;

        // The lead is subtracted from this instance's offset x, so the anvil starts above the aim
        // point.
        projectile.initialPositionOffset.x -= distanceToBeCovered;
        bool engaged = true;
        if (!hitTile)
        {
            projectile.Engage(go, go.transform.position + new Vector3(-distanceToBeCovered, 0f, 0f));
        }
        else
        {
            // In hitTile mode, the anvil targets the layer 11 collider at the predicted point;
            // with none there, the anvil is destroyed and failure is reported.
            RaycastHit2D hit = Physics2D.Raycast(go.transform.position + new Vector3(-distanceToBeCovered, 0f, 0f), Vector2.zero, 0f, 1<<11);
            if (hit.collider != null)
            {
                projectile.Engage(hit.collider.gameObject, go.transform.position + new Vector3(-distanceToBeCovered, 0f, 0f));
            }
            else
            {
                Destroy(g);
                engaged = false;
            }
        }

        // Unity runs Destroy at the end of the frame, so the event below is still raised before
        // this power is removed.
        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup(this);
        RaiseEngagedEvent(engaged);

        return engaged;
    }
}
