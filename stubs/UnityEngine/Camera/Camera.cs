// Stand-in for UnityEngine.Camera, FlareLayer, GUILayer and TransparencySortMode (engine not available here).
using StandIn;

namespace UnityEngine
{
    public enum TransparencySortMode { Default, Perspective, Orthographic, CustomAxis }

    /// <summary>An orthographic camera looking along +z from its position over the whole screen (rotation is ignored).</summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public TransparencySortMode transparencySortMode;
        Matrix4x4? customCulling;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.gameObject.tag == "MainCamera" && Engine.IsActiveAndEnabled(c)) return c;
                return null;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.Translate(Vector3.zero - transform.position);

        public Matrix4x4 cullingMatrix
        {
            get => customCulling ?? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, 0.3f, 1000f) * worldToCameraMatrix;
            set => customCulling = value;
        }

        public void ResetCullingMatrix() => customCulling = null;

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2f * orthographicSize) + 0.5f, w.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public class FlareLayer : Behaviour { }

    public class GUILayer : Behaviour { }
}
