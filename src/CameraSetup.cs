using UnityEngine;

public class CameraSetup : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Orthographic sorting orders transparent sprites by depth along the view axis, not by
        // distance.
        GetComponent<Camera>().transparencySortMode = TransparencySortMode.Orthographic;
    }
}
