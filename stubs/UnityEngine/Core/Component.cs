// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (engine not available here).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        /// <summary>Setting it runs OnEnable/OnDisable on an active MonoBehaviour.</summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && !standInDestroyed)
                {
                    if (value) StandIn.Engine.Activate(mb); else StandIn.Engine.Deactivate(mb);
                }
            }
        }
        public bool isActiveAndEnabled => m_Enabled && go != null && go.activeInHierarchy;
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
