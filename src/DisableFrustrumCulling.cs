/*
 * Before every cull, replaces the culling matrix of the camera named ARCamera with a very large
 * box so nothing is frustum culled, and restores the default when disabled.
 */
using UnityEngine;

//workaround for this bug (occurs only in build version) - http://forum.unity3d.com/threads/ugui-clipping-issue-in-unity-5-3.402150/#post-2689831
public class DisableFrustrumCulling : MonoBehaviour
{
    Camera cam;
    void Start()
    {
        cam = GameObject.Find("ARCamera").GetComponent<Camera>();
    }

    void OnPreCull()
    {
        // -99999 / 2 is integer division giving -49999, so the box reaches about 50000 units both
        // ahead of and behind the camera.
        cam.cullingMatrix = Matrix4x4.Ortho(-99999, 99999, -99999, 99999, 0.001f, 99999) * Matrix4x4.Translate(Vector3.forward * -99999 / 2) * cam.worldToCameraMatrix;
    }

    void OnDisable()
    {
        cam.ResetCullingMatrix();
    }
}
