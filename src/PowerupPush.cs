/*
 * Pushes objects to the right for the power-up's duration. Each frame, two rays on layer mask 1 <<
 * 10 reach from the target to the tile area's right limit, and every object hit is moved by
 * pushSpeed times the frame time.
 */
using UnityEngine;
using System.Linq;

public class PowerupPush : PowerupWithDuration {
    private float rightLimit;
    private int layerMask;
    public float pushSpeed;

    private void Start() {
        rightLimit = Singleton<GameLogic>.Instance.tileManager.GetHorizontalLimits().y;
        layerMask = 1 << 10;
    }

    protected override void Update() {
        base.Update();

        // Ray length is rightLimit minus the target's x: a target at x 2 with a limit of 8 casts 6
        // units; a second ray starts 0.25 below.
        RaycastHit2D[] hits = Physics2D.RaycastAll(target.transform.position, Vector3.right, rightLimit - target.transform.position.x, layerMask);
        RaycastHit2D[] lowerHits = Physics2D.RaycastAll(target.transform.position + Vector3.down * 0.25f, Vector3.right, rightLimit - target.transform.position.x, layerMask);
        // An object hit by both rays is kept once, so it is moved once a frame.
        hits = hits.Concat(lowerHits).GroupBy(h => h.collider).Select(g => g.First()).ToArray();

        foreach (RaycastHit2D hit in hits) {
            if (hit.collider != null) {
                // With pushSpeed 3 and a 0.02 second frame, each hit object moves 0.06 units
                // right.
                hit.transform.Translate(pushSpeed * Time.deltaTime, 0, 0);
            }
        }
    }

    protected override void OnStart() {
    }

    protected override void OnStop() {
        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup(this);
    }
}
