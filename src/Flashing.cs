using UnityEngine;

/// <summary>
/// Blinks every renderer under this object while enabled. Prefabs keep it disabled; it is turned
/// on shortly before a pickup or an enemy goes.
/// </summary>
public class Flashing : MonoBehaviour
{
    public float interval = 0.1f;

    float cd;
    bool visible = true;

    void Update()
    {
        cd -= Time.deltaTime;
        if (cd > 0)
            return;

        cd = interval;
        visible = !visible;
        Show(visible);
    }

    void OnDisable()
    {
        visible = true;
        Show(true);
    }

    void Show(bool show)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
            r.enabled = show;
    }
}
