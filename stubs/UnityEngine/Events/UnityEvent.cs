// Stand-in for UnityEngine.Events.UnityEvent and UnityAction<T0, T1> (Unity engine). A UnityEvent's
// calls are the persistent ones wired in a scene or prefab (here by the asset table), as no code adds
// any: each calls its method by name on its target object, and is copied by Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void Invoke() {
            foreach (PersistentCall call in m_PersistentCalls) call.Invoke();
        }
    }

    [Serializable]
    class PersistentCall {
        [SerializeField] GameObject m_Target;
        [SerializeField] string m_MethodName;

        internal void Invoke() { if (m_Target) m_Target.SendMessage(m_MethodName, SendMessageOptions.RequireReceiver); }
    }
}
