/*
 * Forwards each call to the KaratekaBicycle on this object or a parent, so a child object can
 * drive the attack steps.
 */
using UnityEngine;

public class KaratekaEvents : MonoBehaviour {
    private KaratekaBicycle kb;

    void Start() {
        kb = GetComponentInParent<KaratekaBicycle>();
    }

    public void CheckTowerOrTime() {
        kb.CheckTimeOrTower();
    }

    public void Kick() {
        kb.Kick();
    }

    public void BicycleFinished() {
        kb.BicycleFinished();
    }

    public void BicycleStarted() {
        kb.BicycleStarted();
    }
}
