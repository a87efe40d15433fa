// Stand-in engine: the host's pointer and key input and the event system's delivery (part of the stand-in, not of the engine API).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
    public static partial class Engine
    {
        static PointerEventData pointer;

        /// <summary>Presses the pointer at the object (a UI object at its rect, a world object at its collider's centre
        /// through Camera.main); true when a handler took the press.</summary>
        public static bool Press(GameObject go) => go != null && PressAt(PointOf(go), UiTarget(go));

        /// <summary>Releases the pointer at the object: pointer up, then a click if it is released where it was pressed.</summary>
        public static bool Release(GameObject go) => go != null && ReleaseAt(PointOf(go), UiTarget(go));

        public static bool Tap(GameObject go) => Press(go) | Release(go);

        /// <summary>Press at one object, begin drag, drag to the other, drop on what is hit there, end drag, release.</summary>
        public static bool Drag(GameObject from, GameObject onto)
        {
            bool got = Press(from);
            PointerEventData ev = pointer;
            if (ev == null || onto == null) return got | Release(from);
            Input.pointerDown = false;
            MoveTo(ev, PointOf(onto), UiTarget(onto));
            if (ev.pointerDrag != null)
            {
                got |= Execute<IBeginDragHandler>(ev.pointerDrag, h => h.OnBeginDrag(ev));
                ev.dragging = true;
                if (ev.pointerPress != ev.pointerDrag)
                {
                    Execute<IPointerUpHandler>(ev.pointerPress, h => h.OnPointerUp(ev));
                    ev.eligibleForClick = false;
                    ev.pointerPress = null;
                }
                got |= Execute<IDragHandler>(ev.pointerDrag, h => h.OnDrag(ev));
            }
            return ReleaseAt(PointOf(onto), UiTarget(onto)) | got;
        }

        /// <summary>The key is down (GetKeyDown, anyKeyDown) for the next frame.</summary>
        public static bool PressKey(KeyCode key) => Input.keysDown.Add(key) || true;

        /// <summary>The gamepad axis (GetAxis) stays at the value until it is set again.</summary>
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>The gamepad button is down (GetButtonDown) for the next frame.</summary>
        public static void PressButton(string buttonName) => Input.buttonsDown.Add(buttonName);

        static bool PressAt(Vector2 point, GameObject uiTarget)
        {
            Input.pointerHeld = Input.pointerDown = true;
            var ev = pointer = new PointerEventData(EventSystem.current) { pressPosition = point, eligibleForClick = true };
            GameObject hit = MoveTo(ev, point, uiTarget);
            ev.pointerPressRaycast = ev.pointerCurrentRaycast;
            if (hit == null) return false;
            GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(hit, h => h.OnPointerDown(ev));
            ev.pointerPress = pressed ?? HandlerOf<IPointerClickHandler>(hit);
            ev.pointerDrag = HandlerOf<IDragHandler>(hit);
            return pressed != null;
        }

        static bool ReleaseAt(Vector2 point, GameObject uiTarget)
        {
            PointerEventData ev = pointer;
            Input.pointerHeld = Input.pointerDown = false;
            pointer = null;
            if (ev == null) return false;
            GameObject hit = MoveTo(ev, point, uiTarget);
            bool got = Execute<IPointerUpHandler>(ev.pointerPress, h => h.OnPointerUp(ev));
            if (ev.pointerPress != null && ev.eligibleForClick && ev.pointerPress == HandlerOf<IPointerClickHandler>(hit))
                got |= Execute<IPointerClickHandler>(ev.pointerPress, h => h.OnPointerClick(ev));
            else if (ev.pointerDrag != null && ev.dragging && hit != null)
                got |= ExecuteHierarchy<IDropHandler>(hit, h => h.OnDrop(ev)) != null;
            ev.eligibleForClick = false;
            ev.pointerPress = null;
            if (ev.pointerDrag != null && ev.dragging)
                got |= Execute<IEndDragHandler>(ev.pointerDrag, h => h.OnEndDrag(ev));
            ev.dragging = false;
            ev.pointerDrag = null;
            return got;
        }

        /// <summary>Moves the pointer and raycasts there; sets pointerCurrentRaycast and hovered; returns the first hit.</summary>
        static GameObject MoveTo(PointerEventData ev, Vector2 point, GameObject uiTarget)
        {
            ev.Reset();
            ev.position = point;
            ev.standInTarget = uiTarget;
            Input.mousePosition = point;
            var results = new List<RaycastResult>();
            foreach (GraphicRaycaster r in UnityEngine.Object.FindObjectsOfType<GraphicRaycaster>())
                if (IsActiveAndEnabled(r)) r.Raycast(ev, results);
            foreach (Physics2DRaycaster r in UnityEngine.Object.FindObjectsOfType<Physics2DRaycaster>())
                if (IsActiveAndEnabled(r) && IsActiveAndEnabled(r.eventCamera)) r.Raycast(ev, results);
            ev.pointerCurrentRaycast = results.Count > 0 ? results[0] : default(RaycastResult);
            GameObject hit = ev.pointerCurrentRaycast.gameObject;
            ev.hovered.Clear();
            for (Transform t = hit != null ? hit.transform : null; t != null; t = t.parent) ev.hovered.Add(t.gameObject);
            return hit;
        }

        /// <summary>The raycasters hit only what lies inside the camera's view; every camera here fills the screen.</summary>
        internal static bool InView(Vector2 p) => p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;

        static GameObject UiTarget(GameObject go) => go.GetComponentInParent<Canvas>() != null ? go : null;

        /// <summary>Screen point of an object: a UI object's rect centre (or position), in the canvas's screen pixels; a
        /// world object's collider centre (or position) through Camera.main.</summary>
        static Vector2 PointOf(GameObject go)
        {
            if (UiTarget(go) != null)
            {
                Vector3 p = go.transform.position;
                if (go.transform is RectTransform rt && rt.sizeDelta != Vector2.zero)
                {
                    var c = new Vector3[4];
                    rt.GetWorldCorners(c);
                    p = (c[0] + c[2]) * 0.5f;
                }
                return p;
            }
            Collider2D col = go.GetComponent<Collider2D>();
            if (col == null) col = go.GetComponentInChildren<Collider2D>();
            Vector3 w = col != null ? col.bounds.center : go.transform.position;
            return RectTransformUtility.WorldToScreenPoint(Camera.main, w);
        }

        /// <summary>Calls every enabled handler of T on the object; true if there was one.</summary>
        static bool Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            if (go == null) return false;
            bool any = false;
            foreach (Component c in go.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || IsActiveAndEnabled(b))) { call(h); any = true; }
            return any;
        }

        static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                if (Execute(t.gameObject, call)) return t.gameObject;
            return null;
        }

        /// <summary>The object itself or its nearest parent with an enabled handler of T.</summary>
        static GameObject HandlerOf<T>(GameObject go) where T : class, IEventSystemHandler
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                foreach (Component c in t.gameObject.GetComponents<Component>())
                    if (c is T && (!(c is Behaviour b) || IsActiveAndEnabled(b))) return t.gameObject;
            return null;
        }

        /// <summary>Orders objects as a depth-first walk of the hierarchy (parents before children, siblings by index).</summary>
        internal static int CompareHierarchyOrder(GameObject a, GameObject b)
        {
            List<int> pa = Path(a.transform), pb = Path(b.transform);
            for (int i = 0; i < pa.Count && i < pb.Count; i++)
                if (pa[i] != pb[i]) return pa[i].CompareTo(pb[i]);
            return pa.Count.CompareTo(pb.Count);
        }

        static List<int> Path(Transform t)
        {
            var p = new List<int>();
            for (; t != null; t = t.parent) p.Insert(0, t.GetSiblingIndex());
            return p;
        }

        /// <summary>While the pointer is held (after its press frame) the raycasters look under it every frame, as the
        /// engine's event system does (Custom2DRaycaster collects what a held pointer is over).</summary>
        static partial void BeginFrameInput()
        {
            if (pointer != null && Input.pointerHeld && !Input.pointerDown) MoveTo(pointer, pointer.position, pointer.standInTarget);
        }

        static partial void EndFrameInput()
        {
            Input.keysDown.Clear();
            Input.pointerDown = false;
            Input.buttonsDown.Clear();
        }

        static partial void ResetInput()
        {
            pointer = null;
            Input.keysDown.Clear();
            Input.pointerHeld = Input.pointerDown = false;
            Input.mousePosition = Vector3.zero;
            Cursor.StandInTexture = null;
            Input.axes.Clear();
            Input.buttonsDown.Clear();
        }
    }
}
