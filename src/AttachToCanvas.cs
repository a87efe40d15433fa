/*
 * Moves itself under the Canvas-tagged object on start and keeps its local values.
 * DestroyAnnoucement removes it.
 */
using UnityEngine;

public class AttachToCanvas : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform,false);
    }

    public void DestroyAnnoucement()
    {
		Destroy(gameObject);
    }
}
