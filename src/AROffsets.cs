using UnityEngine;

public class AROffsets : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
    }

    // Update is called once per frame
    void Update () {
	
	}
}
