// Stand-in for UnityEngine.Events.UnityEvent and UnityAction<T0, T1> (Unity engine). A UnityEvent's
// calls would come from scene files, which this copy lacks, and no code adds any, so Invoke runs none.
using System;

namespace UnityEngine.Events {
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent {
        public void Invoke() { }
    }
}
