/*
 * Animation events for a bomber: one spawns a splash projectile at its position, the other spawns
 * kill projectiles aimed at what lies under it.
 */
using UnityEngine;

public class BomberEvents : MonoBehaviour
{
    public GameObject bombSplashProjectile;
    public GameObject[] killProjectiles;

    void CreateBombSplash()
    {
        GameObject c = Instantiate(bombSplashProjectile);
        c.transform.position = transform.position;
    }

    public void EngageKillBomb()
    {
        // A zero direction with zero distance makes this a point query at the bomber's position,
        // limited by the layer mask; nothing spawns on a miss.
        RaycastHit2D mhit = Physics2D.Raycast(transform.position, Vector2.zero, 0, 2048);

        if (mhit.collider != null)
        {
            foreach (var pp in killProjectiles)
            {
                GameObject go = Instantiate(pp);
                go.transform.position = mhit.transform.position;
                go.GetComponent<Projectile>().Engage(mhit.transform.gameObject, mhit.transform.position);
            }
        }
    }
}
