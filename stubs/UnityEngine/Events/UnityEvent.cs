// Stand-in for UnityEngine.Events UnityEvent, UnityEvent<T0>, UnityAction, UnityAction<T0> (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners live in a serialized list so a cloned object's event calls the clone's own components.</summary>
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_Calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [SerializeField] List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_Calls.ToArray()) call(arg0);
        }
    }
}
