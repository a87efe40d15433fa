// Stand-in for UnityEngine.RectTransform, RectTransformUtility, Canvas and CanvasGroup (engine not available here).
using StandIn;

namespace UnityEngine
{
    /// <summary>A Transform with a rectangle: anchoredPosition is the local x, y; the rect is sizeDelta around the pivot
    /// (no anchors/layout; scale from the parents, rotation ignored).</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>World corners: bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Vector3 s = this.lossyScale, p = position;
            float x0 = -pivot.x * sizeDelta.x * s.x, y0 = -pivot.y * sizeDelta.y * s.y;
            float x1 = x0 + sizeDelta.x * s.x, y1 = y0 + sizeDelta.y * s.y;
            fourCornersArray[0] = new Vector3(p.x + x0, p.y + y0, p.z);
            fourCornersArray[1] = new Vector3(p.x + x0, p.y + y1, p.z);
            fourCornersArray[2] = new Vector3(p.x + x1, p.y + y1, p.z);
            fourCornersArray[3] = new Vector3(p.x + x1, p.y + y0, p.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Through the camera, or world x, y as pixels when there is none (an overlay canvas).</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    /// <summary>A UI root over the screen (an overlay, or drawn by worldCamera): its world units are screen pixels.</summary>
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
    }
}
