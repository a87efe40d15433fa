// Stand-in for UnityEngine.Camera, FlareLayer, GUILayer and TransparencySortMode (engine not available here).
using StandIn;

namespace UnityEngine
{
    public enum TransparencySortMode { Default, Orthographic }

    /// <summary>An orthographic camera over the whole screen, looking from its position along its forward (+z turned by its
    /// rotation); the screen, world and viewport conversions follow its rotation, the matrices ignore it.</summary>
    public class Camera : Behaviour
    {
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
            var local = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3(l.x / (2f * orthographicSize * aspect) + 0.5f, l.y / (2f * orthographicSize) + 0.5f, l.z);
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
