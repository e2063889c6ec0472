using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Small helpers used all over the game: null-tolerant delegate calls, error logging, component and
/// layer helpers, and timed callbacks on a MonoBehaviour. Every Delay form returns a stopper: true
/// jumps to the end (last progress and the callback run at once), false cancels without the
/// callback. A stopper does nothing once its delay has ended.
/// </summary>
public static class ExtensionMethods
{
    public static void SafeInvoke(this Action action)
    {
        if (action != null)
        {
            action();
        }
    }

    public static void SafeInvoke<T>(this Action<T> action, T arg)
    {
        if (action != null)
        {
            action(arg);
        }
    }

    public static void SafeInvoke<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
    {
        if (action != null)
        {
            action(arg1, arg2);
        }
    }

    public static void SafeInvoke<T1, T2, T3>(this Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3)
    {
        if (action != null)
        {
            action(arg1, arg2, arg3);
        }
    }

    /// <summary>
    /// Called as "text".LogError() or ExtensionMethods.LogError(text, context).
    /// </summary>
    public static void LogError(this string message, UnityEngine.Object context = null)
    {
        Debug.LogError(message, context);
    }

    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        var component = gameObject.GetComponent<T>();
        return component != null ? component : gameObject.AddComponent<T>();
    }

    public static void SetLayerRecursively(this GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
        foreach (Transform child in gameObject.transform)
        {
            child.gameObject.SetLayerRecursively(layer);
        }
    }

    /// <summary>
    /// Moves the transform so that, seen through worldCamera at its current depth, it sits where
    /// target appears through uiCamera.
    /// </summary>
    public static void CenterOnTransform(this Transform transform, Transform target, Camera worldCamera, Camera uiCamera)
    {
        var screenPoint = uiCamera.WorldToScreenPoint(target.position);
        screenPoint.z = worldCamera.WorldToScreenPoint(transform.position).z;
        transform.position = worldCamera.ScreenToWorldPoint(screenPoint);
    }

    /// <summary>
    /// An int from min (inclusive) to max (exclusive), as UnityEngine.Random.Range.
    /// </summary>
    public static int Range(this System.Random random, int min, int max)
    {
        return random.Next(min, max);
    }

    /// <summary>
    /// Calls progress each frame with the share of time passed (0 to 1), then the callback. Time is
    /// unscaled unless ignoreTimeScale is false.
    /// </summary>
    public static Action<bool> Delay(this MonoBehaviour behaviour, float time, Action callback, Action<float> progress = null, bool ignoreTimeScale = true)
    {
        return Run(behaviour, end => Timed(time, ignoreTimeScale, false, progress, end), () =>
        {
            progress.SafeInvoke(1f);
            callback.SafeInvoke();
        });
    }

    /// <summary>
    /// Plays the tween forward or in reverse and calls back when it has run its duration; progress
    /// gets the tween's factor, so it falls from 1 to 0 in reverse.
    /// </summary>
    public static Action<bool> Delay(this MonoBehaviour behaviour, UITweener tween, bool forward, Action callback, Action<float> progress = null, bool ignoreTimeScale = true)
    {
        tween.Play(forward);
        Action<float> factor = f => progress.SafeInvoke(forward ? f : 1f - f);
        return Run(behaviour, end => Timed(tween.duration, ignoreTimeScale, false, factor, end), () =>
        {
            tween.Sample(forward ? 1f : 0f, true);
            tween.enabled = false;
            factor(1f);
            callback.SafeInvoke();
        });
    }

    /// <summary>
    /// Plays the clip on the animation and calls back when it has run its length.
    /// </summary>
    public static Action<bool> Delay(this MonoBehaviour behaviour, Animation animation, AnimationClip clip, Action callback)
    {
        animation.Play(clip.name);
        return Run(behaviour, end => Timed(clip.length, false, false, null, end), callback);
    }

    /// <summary>
    /// As Delay, but each step runs at the end of the frame, after every LateUpdate.
    /// </summary>
    public static Action<bool> DelayLateUpdate(this MonoBehaviour behaviour, float time, Action callback, Action<float> progress = null)
    {
        return Run(behaviour, end => Timed(time, true, true, progress, end), () =>
        {
            progress.SafeInvoke(1f);
            callback.SafeInvoke();
        });
    }

    /// <summary>
    /// Checks the condition each frame, calling everyFrame while it is false, and calls back once it
    /// holds.
    /// </summary>
    public static Action<bool> DelayUntilCondition(this MonoBehaviour behaviour, Func<bool> condition, Action callback, Action everyFrame = null)
    {
        return Run(behaviour, end => Until(condition, everyFrame, end), callback);
    }

    private static Action<bool> Run(MonoBehaviour behaviour, Func<Action, IEnumerator> routine, Action end)
    {
        var finished = false;
        Coroutine coroutine = null;
        Action<bool> stopper = jumpToEnd =>
        {
            if (finished)
            {
                return;
            }
            finished = true;
            if (coroutine != null)
            {
                behaviour.StopCoroutine(coroutine);
            }
            if (jumpToEnd)
            {
                end();
            }
        };
        coroutine = behaviour.StartCoroutine(routine(() => stopper(true)));
        return stopper;
    }

    private static IEnumerator Timed(float time, bool ignoreTimeScale, bool atEndOfFrame, Action<float> progress, Action end)
    {
        for (var elapsed = 0f; elapsed < time; elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)
        {
            progress.SafeInvoke(elapsed / time);
            yield return atEndOfFrame ? new WaitForEndOfFrame() : null;
        }
        end();
    }

    private static IEnumerator Until(Func<bool> condition, Action everyFrame, Action end)
    {
        while (!condition())
        {
            everyFrame.SafeInvoke();
            yield return null;
        }
        end();
    }
}
