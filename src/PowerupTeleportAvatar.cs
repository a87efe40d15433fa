/*
 * Loops an avatar forever between two spots distance apart along x. In each half, it spawns a
 * departure effect, shrinks to zero, jumps, spawns an arrival effect, grows back and waits
 * timeBetween.
 */
using UnityEngine;
using DG.Tweening;
public class PowerupTeleportAvatar : MonoBehaviour {

    public GameObject teleportEffectPhase1Prefab;
    public GameObject teleportEffectPhase2Prefab;

    public float distance;
    public float timeBetween;

    // Use this for initialization
    void Start() {
        var seq = DOTween.Sequence();
        // This one-second wait is inside the looping sequence, so it repeats every cycle: one
        // cycle lasts 4.2 seconds plus twice timeBetween, or 8.2 seconds when timeBetween is 2.
        seq.AppendInterval(1f);
        seq.AppendCallback(() => {
            var effect = Instantiate(teleportEffectPhase1Prefab);
            // Passing false keeps the prefab's local transform; the world position is set on the
            // next line.
            effect.transform.SetParent(transform.parent, false);
            effect.transform.position = transform.position;
        });
        seq.Append(transform.DOScale(0f, 0.8f));
        seq.AppendCallback(() => {
            // The jump happens while the scale is zero, so it is not seen.
            transform.position += Vector3.right * distance;
        });
        seq.AppendCallback(() => {
            var effect = Instantiate(teleportEffectPhase2Prefab);
            effect.transform.SetParent(transform.parent, false);
            // The arrival effect shows where the avatar now stands.
            effect.transform.position = transform.position;
        });
        seq.Append(transform.DOScale(1f, 0.8f));
        seq.AppendInterval(timeBetween);

        seq.AppendCallback(() => {
            var effect = Instantiate(teleportEffectPhase1Prefab);
            effect.transform.SetParent(transform.parent, false);
            effect.transform.position = transform.position;
        });
        seq.Append(transform.DOScale(0f, 0.8f));
        seq.AppendCallback(() => {
            // Moving back by the same distance brings the avatar to its start, so the loop does
            // not drift.
            transform.position -= Vector3.right * distance;
        });
        seq.AppendCallback(() => {
            var effect = Instantiate(teleportEffectPhase2Prefab);
            effect.transform.SetParent(transform.parent, false);
            effect.transform.position = transform.position;
        });
        seq.Append(transform.DOScale(1f, 0.8f));
        seq.AppendInterval(timeBetween);
        // A loop count of -1 repeats the sequence without end.
        seq.SetLoops(-1);
    }
    
    // Update is called once per frame
    void Update() {
        
    }
}
