/*
 * On start, moves itself under Canvas_Binoculars and keeps its local values. DestroyWindow removes
 * it.
 */
using UnityEngine;

public class ARTipWindow : MonoBehaviour {

    // Use this for initialization
    public void Start()
    {
        transform.SetParent(GameObject.Find("Canvas_Binoculars").transform, false);
    }

    public void DestroyWindow()
    {
        Destroy(gameObject);
    }
}
