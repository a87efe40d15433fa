/*
 * CreteAvatars moves every EnemyAvatar in the scene under the plane from PickRandomPlane. Each
 * avatar gets a random local x and y within plus or minus randomPositionXY, at height aboveZ.
 */
using UnityEngine;

public class CreateHipsters : MonoBehaviour {

    public GameObject tempPlane;
    public float aboveZ;
    public GameObject planeCenter;
    public Vector2 randomPositionXY;
    public Camera ARcamera;

    private EnemyAvatar[] avatars;

    public void CreteAvatars()
    {
        avatars = FindObjectsOfType<EnemyAvatar>();
        foreach (var a in avatars)
        {
            var tr = PickRandomPlane().transform;
            a.transform.parent = tr;
            a.transform.localPosition = new Vector3(Random.Range(-randomPositionXY.x, randomPositionXY.x),
                                                    Random.Range(-randomPositionXY.y, randomPositionXY.y),
                                                    aboveZ);
        }
    }

    private GameObject PickRandomPlane()
    {
        // Returns tempPlane on every call.
        return tempPlane;
    }
}
