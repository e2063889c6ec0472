// Stand-in for GoKit's AbstractGoTween (GoKit tween library): the base of GoTween and GoTweenChain. A
// tween waits out its delay, reads its start values when it begins, runs its iterations (restart or
// ping-pong; -1 for ever), ends on its exact end values and then calls its complete handler once.
using System;

public abstract class AbstractGoTween {
    internal float delay, duration;
    internal int iterations = 1;
    internal GoLoopType loopType;
    internal bool timeScaleIndependent, complete, destroyed;
    internal Action<AbstractGoTween> onComplete;
    double _elapsed; // summed in double so that many frames add up to the exact durations
    bool _started;

    /// <summary>Whether Go drops the tween once complete; otherwise it stays, done, until played again.</summary>
    public bool autoRemoveOnComplete { get; set; } = true;

    public void setOnCompleteHandler(Action<AbstractGoTween> onComplete) { this.onComplete = onComplete; }

    /// <summary>Runs the tween on Go's clock; a completed tween starts again from the beginning.</summary>
    public void play() {
        if (destroyed) return;
        if (complete) reset();
        Go.addTween(this);
    }

    /// <summary>Runs the tween again from its beginning, whether it is running, complete or never played.</summary>
    public void restart() {
        reset();
        play();
    }

    /// <summary>Stops the tween for good, without completing it.</summary>
    public void destroy() {
        destroyed = true;
        Go.removeTween(this);
    }

    /// <summary>Delay plus every iteration.</summary>
    internal float totalDuration { get { return iterations < 0 ? float.PositiveInfinity : delay + duration * iterations; } }

    internal virtual void reset() { _elapsed = 0f; _started = complete = false; }

    /// <summary>Advances by dt; true once the tween is over (complete or destroyed).</summary>
    internal bool update(float dt) {
        if (complete || destroyed) return true;
        _elapsed += dt;
        return seek((float)_elapsed);
    }

    /// <summary>Puts the tween at this time from its start, delay included; true once complete (to within
    /// 0.1 ms, far less than a frame, so the frame that reaches delay + duration ends it).</summary>
    internal bool seek(float time) {
        if (complete || destroyed) return true;
        float t = time - delay;
        if (t < -1e-4f) return false;
        t = Math.Max(t, 0f);
        if (!_started) { _started = true; begin(); }
        if (duration <= 0f || iterations >= 0 && t >= duration * iterations - 1e-4f) {
            complete = true;
            apply(loopType == GoLoopType.PingPong && iterations > 0 && iterations % 2 == 0 ? 0f : duration);
            onComplete?.Invoke(this);
            return true;
        }
        int i = (int)(t / duration);
        float local = t - i * duration;
        apply(loopType == GoLoopType.PingPong && i % 2 == 1 ? duration - local : local);
        return false;
    }

    /// <summary>Reads the start values, when the delay is over.</summary>
    internal abstract void begin();
    /// <summary>Sets the values for this time within one iteration (0 to duration).</summary>
    internal abstract void apply(float time);
    internal abstract bool hasTarget(object target);
    internal abstract bool targetGone { get; }
}
