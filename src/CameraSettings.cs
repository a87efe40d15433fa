/*
 * Holds per-scene data that CameraManager reads: the scene type and, for Title scenes, the zoom
 * size.
 */
using UnityEngine;

public class CameraSettings : MonoBehaviour

{
    public SceneType sceneType;
    public float cameraZoomSize;
}
