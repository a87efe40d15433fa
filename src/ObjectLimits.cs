/*
 * Destroys the whole root object of anything that enters this object's 2D trigger.
 */
using UnityEngine;

public class ObjectLimits : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D col)
    {
        Destroy(col.transform.root.gameObject);
    }
}
