/*
 * Forwards Attack and EndClip calls to the nearest TofuDamage in its parents, looking it up again
 * on each call.
 */
using UnityEngine;

public class TofuEvents : MonoBehaviour
{
    public void Attack()
    {
        GetComponentInParent < TofuDamage >().Attack();
    }

    public void EndClip()
    {
        GetComponentInParent < TofuDamage >().EndClip();
    }
}
