// Stand-in for UnityEngine.UI.GraphicRaycaster (engine not available here).
using System.Collections.Generic;
using StandIn;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Hits the UI objects below this raycaster (raycast-target Graphics and Selectables) whose rect holds the
    /// pointer, topmost (last in hierarchy order) first, and nothing when the pointer is outside the view. An object
    /// the host points at whose rect is not laid out (sizeDelta zero) counts as hit.</summary>
    public class GraphicRaycaster : BaseRaycaster
    {
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas canvas = GetComponent<Canvas>();
            if ((canvas != null && !canvas.enabled) || !Engine.InView(eventData.position)) return;
            var hits = new List<GameObject>();
            var corners = new Vector3[4];
            foreach (Component c in Candidates())
            {
                GameObject go = c.gameObject;
                if (hits.Contains(go) || !Engine.IsActiveAndEnabled((Behaviour)c) || (c is Graphic g && !g.raycastTarget)) continue;
                if (go.GetComponentInParent<GraphicRaycaster>() != this) continue;
                RectTransform rt = go.transform as RectTransform;
                if (rt == null || rt.sizeDelta == Vector2.zero) continue;
                rt.GetWorldCorners(corners);
                Vector3 a = corners[0], b = corners[2];
                Vector2 p = eventData.position;
                if (p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y) hits.Add(go);
            }
            GameObject target = eventData.standInTarget;
            if (target != null && !hits.Contains(target) && target.activeInHierarchy && target.GetComponentInParent<GraphicRaycaster>() == this
                && (!(target.transform is RectTransform trt) || trt.sizeDelta == Vector2.zero))
                hits.Add(target);
            hits.Sort((x, y) => Engine.CompareHierarchyOrder(y, x));
            foreach (GameObject go in hits)
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = go, module = this, index = resultAppendList.Count, screenPosition = eventData.position,
                    worldPosition = go.transform.position
                });
        }

        static IEnumerable<Component> Candidates()
        {
            foreach (Graphic g in FindObjectsOfType<Graphic>()) yield return g;
            foreach (Selectable s in FindObjectsOfType<Selectable>()) yield return s;
        }
    }
}
