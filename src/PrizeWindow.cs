using UnityEngine;

/// <summary>
/// Controla la ventana de premios
/// </summary>
public class PrizeWindow : MonoBehaviour {
	
	void Start () {
        // Keeps the window's own layout under the canvas. This throws if no object named "canvas"
        // exists.
        GameObject parent = GameObject.Find("canvas");
        transform.SetParent(parent.transform, false);
	}
}
