/*
 * Destroys its own object in Awake, and OnDestroy then raises destroyEvent for any listeners.
 * CheckState is a static helper. It enables the ARSession on the given object when the AR system
 * is Ready and destroys that object when the system is Unsupported. It returns true only for those
 * two states.
 */
using System;
using UnityEngine;
using UnityEngine.XR.ARFoundation;

public class CheckARSupport : MonoBehaviour
{
    private void Awake()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (destroyEvent != null)
            destroyEvent();
    }

    public event Action destroyEvent;

    static bool CheckState(GameObject goArSession, ARSystemState state)
    {
        var result = false;
        switch (state)
        {
            case ARSystemState.Unsupported:
                Destroy(goArSession);
                result = true;
                break;
            case ARSystemState.Ready:
                var arSession = goArSession.GetComponent<ARSession>();
                if (arSession != null)
                    arSession.enabled = true;
                result = true;
                break;
        }

        return result;
    }
}
