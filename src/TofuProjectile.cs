/*
 * A projectile that spawns tapProjectiles when tapped. When it hits something, it first checks for
 * a target directly to its left: if one is there, it takes the base hit path and is destroyed.
 * Otherwise it snaps onto the hit collider and spawns hitProjectiles when the snap finishes.
 */
using UnityEngine;
using DG.Tweening;

public class TofuProjectile : Projectile
{
    public float ySnapDuration;

    public GameObject[] tapProjectiles;

    public LayerMask targetLayer;


    protected override void CalcPosition()
    {
    }

    public void OnTapDestroy()
    {
        InstantiateNextProjectiles(tapProjectiles);
    }

    public override void OnHitDestroy(Collider2D col)
    {
        Vector2 dir = - Vector2.right;

        // Casts a 0.5-unit ray to the left on targetLayer. The hit only counts if its tag equals
        // the name of targetTag.
        RaycastHit2D hit = Physics2D.Raycast((Vector2)transform.position, dir, 0.5f, targetLayer);

        if (hit.collider != null && hit.transform.tag == targetTag.ToString())
        {
            base.OnHitDestroy(col);
            Destroy1();
            return;
        }

        float yMin = col.bounds.min.y;
        float yMax = col.bounds.max.y;
        float randomY = Random.Range(yMin, yMax);

        // The snap point is half a unit right of the collider's origin, at a random height within
        // its bounds. For example, a collider at x 3 spanning y 1 to 2 gives (3.5, y in [1, 2]).
        float curPos = col.transform.position.x + 0.5f;

        DOTweenPath dp = GetComponent < DOTweenPath >();
        // The path tween is stopped first so it does not fight the snap move.
        dp.DOKill();
        Tweener t = transform.DOMove(new Vector3(curPos, randomY, transform.position.z), ySnapDuration);
        t.OnComplete(Destroy2);
        // Disabled so further collisions cannot start another snap before Destroy2 runs.
        GetComponent < Collider2D >().enabled = false;
    }

    public void Destroy1()
    {
        DOTweenPath dp = GetComponent < DOTweenPath >();
        dp.DOKill();
        Destroy(gameObject);
    }

    private void Destroy2()
    {
	    InstantiateNextProjectiles(hitProjectiles);
        Destroy(gameObject);
    }

    public override void DestroyProjectile()
    {
    }
}
