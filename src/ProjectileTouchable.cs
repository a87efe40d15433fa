using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Lets the player tap a projectile away (layer 15); a tutorial pause pop-up forwards its tap
/// through the parameterless OnPointerDown.
/// </summary>
public class ProjectileTouchable : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown()
    {
        Projectile projectile = GetComponentInParent<Projectile>();
        if (projectile != null)
            projectile.DestroyProjectile();
        else
            Destroy(gameObject);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnPointerDown();
    }
}
