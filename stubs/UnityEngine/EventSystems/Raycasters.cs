// Stand-in for UnityEngine.EventSystems UIBehaviour, EventSystem and the raycasters (engine not available here).
using System.Collections.Generic;
using StandIn;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => Engine.IsActiveAndEnabled(this);
    }

    /// <summary>Marks the scene's event system; the stand-in's pointer handling (StandIn.Engine.Press etc.) works with or without one.</summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }

    /// <summary>3D physics raycaster: holds the event mask; there is no 3D physics here, so it hits nothing.</summary>
    public class PhysicsRaycaster : BaseRaycaster
    {
        [SerializeField] protected LayerMask m_EventMask = -1;

        public LayerMask eventMask { get => m_EventMask; set => m_EventMask = value; }
        public Camera eventCamera => GetComponent<Camera>();
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }

    /// <summary>Hits the 2D colliders in eventMask under the pointer seen through this object's camera (when the pointer is in its
    /// view), nearest the camera first.</summary>
    public class Physics2DRaycaster : PhysicsRaycaster
    {
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Camera cam = eventCamera;
            if (cam == null || !Engine.InView(eventData.position)) return;
            Vector3 world = cam.ScreenToWorldPoint(eventData.position);
            float camZ = cam.transform.position.z;
            var hits = new List<RaycastHit2D>(Physics2D.RaycastAll(world, Vector2.zero, 0f, eventMask));
            hits.Sort((a, b) => a.collider.transform.position.z.CompareTo(b.collider.transform.position.z));
            foreach (RaycastHit2D hit in hits)
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = hit.collider.gameObject, module = this, distance = hit.collider.transform.position.z - camZ,
                    index = resultAppendList.Count, worldPosition = hit.point, screenPosition = eventData.position
                });
        }
    }
}
