// Stand-in for GoKit's Go (GoKit tween library): the static entry point and the MonoBehaviour that
// advances every running tween each frame (scaled time, or unscaled time for tweens set to
// TimeScaleIndependentUpdate). It is made lazily on a "GoKit" GameObject kept across scene loads. A
// tween whose target was destroyed is dropped without its complete handler.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour {
    static Go _instance;
    readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

    static Go instance {
        get {
            if (!_instance) {
                _instance = new GameObject("GoKit").AddComponent<Go>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    /// <summary>Starts a tween of the target's properties to the config's end values.</summary>
    public static GoTween to(object target, float duration, GoTweenConfig config) {
        GoTween tween = new GoTween(target, duration, config);
        addTween(tween);
        return tween;
    }

    public static void addTween(AbstractGoTween tween) {
        if (!instance._tweens.Contains(tween)) instance._tweens.Add(tween);
    }

    internal static void removeTween(AbstractGoTween tween) {
        if (_instance) _instance._tweens.Remove(tween);
    }

    /// <summary>Destroys every tween of the target, and every chain holding one, without completing them.</summary>
    public static void killAllTweensWithTarget(object target) {
        if (!_instance) return;
        foreach (AbstractGoTween tween in _instance._tweens.ToArray())
            if (tween.hasTarget(target)) tween.destroy();
    }

    void Update() {
        foreach (AbstractGoTween tween in _tweens.ToArray()) {
            try {
                bool over = tween.targetGone || tween.update(tween.timeScaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime);
                if (over && (tween.autoRemoveOnComplete || !tween.complete)) _tweens.Remove(tween);
            } catch (Exception e) {
                Debug.LogException(e);
                tween.destroyed = true;
                _tweens.Remove(tween);
            }
        }
    }
}
