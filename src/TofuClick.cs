/*
 * Tapping a tofu runs the usual enemy click handling, then makes the parent TofuProjectile spawn
 * its tap projectiles and destroy itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TofuClick : EnemyClick
{
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        TofuProjectile tp = transform.parent.GetComponent < TofuProjectile >();
        tp.OnTapDestroy();
        tp.Destroy1();

    }

    /// <summary>
    /// Selection targets this object itself, not the parent projectile.
    /// </summary>
    public override GameObject SelectionTarget
    {
        get
        {
            return base.gameObject;
        }
    }
}
