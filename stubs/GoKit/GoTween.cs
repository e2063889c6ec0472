// Stand-in for GoKit's GoTween (GoKit tween library): a tween of one target's properties over a
// duration, with the delay, ease, iterations, update type and complete handler of its GoTweenConfig.
using System;
using UnityEngine;

public class GoTween : AbstractGoTween {
    readonly object _target;
    readonly GoTweenConfig.Property[] _properties;
    readonly GoEaseType _easeType;
    readonly AnimationCurve _easeCurve;
    Action<float>[] _setters;

    public GoTween(object target, float duration, GoTweenConfig config) {
        _target = target;
        this.duration = duration;
        delay = config.delay;
        iterations = config.iterations;
        loopType = config.loopType;
        timeScaleIndependent = config.updateType == GoUpdateType.TimeScaleIndependentUpdate;
        onComplete = config.onCompleteHandler;
        _properties = config.properties.ToArray();
        _easeType = config.easeType;
        _easeCurve = config.easeCurve;
    }

    // A property that cannot work on this target is reported once and left out; the tween runs on.
    internal override void begin() {
        _setters = Array.ConvertAll(_properties, p => {
            try { return p(_target); } catch (Exception e) { Debug.LogError("GoKit: " + e.Message); return null; }
        });
    }

    internal override void apply(float time) {
        float t = duration > 0f ? time / duration : 1f;
        float factor = _easeCurve != null ? _easeCurve.Evaluate(t) : GoEasing.ease(_easeType, t);
        foreach (Action<float> set in _setters) set?.Invoke(factor);
    }

    internal override bool hasTarget(object target) { return ReferenceEquals(_target, target); }
    internal override bool targetGone { get { return _target is UnityEngine.Object o && !o; } }
}
