/*
 * Keeps the attached camera on the line from the pivot through the cover.
 */
using UnityEngine;

public class Binoculars : MonoBehaviour {
    public GameObject pivot;
    public GameObject camera_attached;
    public GameObject cover;

    public void UpdateCamera() {
        Vector3 target_pivot_vector = cover.transform.localPosition - pivot.transform.localPosition;

        // The camera's x offset from the pivot, as a fraction of the cover's, scales the whole
        // pivot-to-cover vector. For example, pivot (0,0,0), cover (4,2,0) and camera x 2 give
        // factor 0.5 and a camera at (2,1,0).
        float factor = (camera_attached.transform.localPosition.x - pivot.transform.localPosition.x) / (cover.transform.localPosition.x - pivot.transform.localPosition.x);

        camera_attached.transform.localPosition = pivot.transform.localPosition + factor * target_pivot_vector;

    }
}
