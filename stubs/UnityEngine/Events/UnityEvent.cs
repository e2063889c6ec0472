// Stand-in for UnityEngine.Events.UnityEvent and UnityAction, UnityAction<T0, T1> (Unity engine): a
// list of calls that Invoke runs in the order they were added. Calls added by code are not copied by Instantiate, as in Unity.
// The persistent calls, wired in a scene or prefab (here by the asset table), run first: each calls
// its method by name on its target object, and is copied by Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent {
        UnityAction _calls;
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void AddListener(UnityAction call) { _calls += call; }
        public void RemoveListener(UnityAction call) { _calls -= call; }
        public void Invoke() {
            foreach (PersistentCall call in m_PersistentCalls) call.Invoke();
            _calls?.Invoke();
        }
    }

    [Serializable]
    class PersistentCall {
        [SerializeField] GameObject m_Target;
        [SerializeField] string m_MethodName;

        internal void Invoke() { if (m_Target) m_Target.SendMessage(m_MethodName); }
    }
}
