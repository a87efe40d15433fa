/*
 * Destroys the assigned object when the linked EnemyShoot fires; if either reference is unset,
 * nothing happens.
 */
using UnityEngine;

public class Bomberman : MonoBehaviour
{
    public EnemyShoot enemyShoot;

    public GameObject objectToDestroy;

    void Start()
    {
        if (enemyShoot != null)
        {
            enemyShoot.shootEvent += DestroyObject;
        }
    }

    void DestroyObject()
    {

        if (objectToDestroy != null)
        {
        Destroy(objectToDestroy);
        }

    }

}
