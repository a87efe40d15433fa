using UnityEngine;

/// <summary>
/// Shows the Cleaning Ladies' shared sponge cooldown on their slot: the height of this overlay is
/// the time left, 0 when the sponge is ready.
/// </summary>
public class GlobalCooldown : MonoBehaviour
{
    public CleaningLadyDescriptor cld;

    void Update()
    {
        if (cld == null)
            return;

        Vector3 scale = transform.localScale;
        scale.y = cld.ShootAvailable ? 0f : cld.GetNormalizedTimeToRestoreShoot();
        transform.localScale = scale;
    }
}
