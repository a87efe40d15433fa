/*
 * Shakes the camera once through the camera manager on Start, then destroys its own object.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	void Start () {
        Singleton<GameLogic>.Instance.cameraManager.ShakeCamera();
        Destroy(gameObject);
	}
}
