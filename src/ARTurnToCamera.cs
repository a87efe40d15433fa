using UnityEngine;

public class ARTurnToCamera : MonoBehaviour
{
    public bool startLooking;
    public Transform target;

    // Update is called once per frame
    void Update()
    {
        // target must be set before startLooking becomes true.
        if (!startLooking)
        {
            return;
        }
        // The target's height is replaced with this object's own, so it turns only around the
        // vertical axis.
        Vector3 t = new Vector3(target.position.x, transform.position.y, target.position.z);//look at currentObject
        transform.LookAt(t, (Vector3.up));
        // The 180° turn makes local -Z face the target instead of +Z.
        transform.localEulerAngles += Vector3.up * 180;
    }
}
