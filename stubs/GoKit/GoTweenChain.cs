// Stand-in for GoKit's GoTweenChain (GoKit tween library): tweens and delays played one after
// another on the chain's clock; each tween reads its start values when its turn comes. play() puts
// the chain on Go's clock.
using System.Collections.Generic;

public class GoTweenChain : AbstractGoTween {
    readonly List<KeyValuePair<float, AbstractGoTween>> _items = new List<KeyValuePair<float, AbstractGoTween>>();

    public void append(AbstractGoTween tween) {
        _items.Add(new KeyValuePair<float, AbstractGoTween>(duration, tween));
        duration += tween.totalDuration;
    }

    public void appendDelay(float delay) { duration += delay; }

    internal override void reset() {
        base.reset();
        foreach (KeyValuePair<float, AbstractGoTween> item in _items) item.Value.reset();
    }

    internal override void begin() { }

    internal override void apply(float time) {
        foreach (KeyValuePair<float, AbstractGoTween> item in _items)
            if (time >= item.Key) item.Value.seek(time - item.Key);
    }

    internal override bool hasTarget(object target) { return _items.Exists(i => i.Value.hasTarget(target)); }
    internal override bool targetGone { get { return _items.Exists(i => i.Value.targetGone); } }
}
