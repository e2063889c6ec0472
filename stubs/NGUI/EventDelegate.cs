// Stand-in for NGUI's EventDelegate (NGUI, the UI kit): a callback in a list of them (a button's
// onClick, a tween's onFinished). Execute runs a list in order; a delegate may remove itself or others
// while the list runs, and one-shot delegates are removed after running. Two delegates are equal when
// their callbacks are.
using System.Collections.Generic;

public class EventDelegate {
    public delegate void Callback();

    readonly Callback mCallback;
    public bool oneShot;

    public EventDelegate(Callback call) { mCallback = call; }

    public bool Execute() {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public override bool Equals(object obj) {
        if (ReferenceEquals(this, obj)) return true;
        Callback other = obj is EventDelegate d ? d.mCallback : obj as Callback;
        return mCallback != null && mCallback.Equals(other);
    }

    public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : 0; }

    public static void Execute(List<EventDelegate> list) {
        if (list == null) return;
        for (int i = 0; i < list.Count;) {
            EventDelegate del = list[i];
            if (del != null) {
                del.Execute();
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot) { list.RemoveAt(i); continue; }
            }
            i++;
        }
    }

    public static void Add(List<EventDelegate> list, EventDelegate del) {
        if (list != null && del != null && !list.Contains(del)) list.Add(del);
    }
}
