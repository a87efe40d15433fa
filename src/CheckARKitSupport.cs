/*
 * IsSupportedArKit returns false, so Start always destroys this object.
 */
using UnityEngine;

public class CheckARKitSupport : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (IsSupportedArKit() == false)
        {
            Destroy(gameObject);
            return;
        }
	}

    private bool IsSupportedArKit()
    {
        return false;
    }
}
