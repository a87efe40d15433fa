/*
 * Places the object at the world point under the screen's center, with z set to 0.
 */
using UnityEngine;

public class CenterOnScreen : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        Vector2 screenCenter = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Vector3 point = Camera.main.ScreenToWorldPoint(screenCenter);
        point.z = 0;
        transform.position = point; 
	}
}
