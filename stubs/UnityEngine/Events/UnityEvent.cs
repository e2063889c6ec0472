// Stand-in for UnityEngine.Events.UnityEvent and UnityAction, UnityAction<T0, T1> (Unity engine): a
// list of calls that Invoke runs in the order they were added. Calls added by code are not copied by Instantiate, as in Unity.
using System;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent {
        UnityAction _calls;

        public void AddListener(UnityAction call) { _calls += call; }
        public void RemoveListener(UnityAction call) { _calls -= call; }
        public void Invoke() { _calls?.Invoke(); }
    }
}
