// Stand-in for GoKit's GoTweenConfig (GoKit tween library): the properties a tween animates and its
// settings (delay, ease, iterations, update type, complete handler). Each property reads its start
// value from the target when the tween begins (end = start + value when relative), so one config can
// serve many tweens. Transform properties take a Transform or a component's transform; the *Prop ones
// set the target's field or property of that name by reflection; the material ones a Material, or the
// `material` of the target (a Renderer).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GoTweenConfig {
    /// <summary>Reads the start value from the target; gives the setter for an eased factor.</summary>
    internal delegate Action<float> Property(object target);

    internal readonly List<Property> properties = new List<Property>();
    internal float delay;
    internal int iterations = 1;
    internal GoLoopType loopType;
    internal GoEaseType easeType = GoEaseType.Linear;
    internal AnimationCurve easeCurve;
    internal GoUpdateType updateType;
    internal Action<AbstractGoTween> onCompleteHandler;

    public GoTweenConfig position(Vector3 endValue, bool isRelative = false) {
        return add(tf, x => x.position, (x, v) => x.position = v, endValue, isRelative, plus, lerp);
    }

    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) {
        return add(tf, x => x.localPosition, (x, v) => x.localPosition = v, endValue, isRelative, plus, lerp);
    }

    public GoTweenConfig anchoredPosition(Vector2 endValue, bool isRelative = false) {
        return add(rt, x => x.anchoredPosition, (x, v) => x.anchoredPosition = v, endValue, isRelative, plus, lerp);
    }

    /// <summary>The anchored position with the local z.</summary>
    public GoTweenConfig anchoredPosition3D(Vector3 endValue, bool isRelative = false) {
        return add(rt, x => new Vector3(x.anchoredPosition.x, x.anchoredPosition.y, x.localPosition.z), (x, v) => {
            x.anchoredPosition = v;
            x.localPosition = new Vector3(x.localPosition.x, x.localPosition.y, v.z);
        }, endValue, isRelative, plus, lerp);
    }

    public GoTweenConfig scale(float endValue, bool isRelative = false) { return scale(Vector3.one * endValue, isRelative); }

    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false) {
        return add(tf, x => x.localScale, (x, v) => x.localScale = v, endValue, isRelative, plus, lerp);
    }

    /// <summary>Relative: the start rotation turned by endValue.</summary>
    public GoTweenConfig rotation(Quaternion endValue, bool isRelative = false) {
        return add(tf, x => x.rotation, (x, v) => x.rotation = v, endValue, isRelative, (a, b) => a * b, slerp);
    }

    public GoTweenConfig localRotation(Quaternion endValue, bool isRelative = false) {
        return add(tf, x => x.localRotation, (x, v) => x.localRotation = v, endValue, isRelative, (a, b) => a * b, slerp);
    }

    /// <summary>Euler angles; an absolute end is reached the short way round each axis.</summary>
    public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false) {
        properties.Add(target => {
            Transform t = tf(target);
            Vector3 a = t.localEulerAngles;
            Vector3 b = isRelative ? a + endValue : a + new Vector3(deltaAngle(a.x, endValue.x), deltaAngle(a.y, endValue.y), deltaAngle(a.z, endValue.z));
            return f => t.localEulerAngles = f == 1f && !isRelative ? endValue : lerp(a, b, f);
        });
        return this;
    }

    /// <summary>Moves the world position along the path (offset by the start position when relative).</summary>
    public GoTweenConfig positionPath(GoSpline path, bool isRelative = false, GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null) {
        properties.Add(target => {
            Transform t = tf(target);
            Vector3 origin = isRelative ? t.position : Vector3.zero;
            return f => t.position = origin + path.getPointOnPath(f);
        });
        return this;
    }

    /// <summary>Every frameMod-th frame puts the position at a random offset within the magnitude, which
    /// shrinks to nothing as the tween eases out; ends on the start position.</summary>
    public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false) {
        properties.Add(target => {
            Transform t = tf(target);
            Vector3 origin = useLocalProperties ? t.localPosition : t.position;
            int frames = 0;
            return f => {
                if (f < 1f && frames++ % Math.Max(1, frameMod) != 0) return;
                Vector3 m = shakeMagnitude * Mathf.Max(0f, 1f - f);
                Vector3 p = origin + new Vector3(UnityEngine.Random.Range(-m.x, m.x), UnityEngine.Random.Range(-m.y, m.y), UnityEngine.Random.Range(-m.z, m.z));
                if (f >= 1f) p = origin;
                if (useLocalProperties) t.localPosition = p; else t.position = p;
            };
        });
        return this;
    }

    public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false) {
        return add(t => new Member(t, propertyName), m => (Color)m.value, (m, v) => m.value = v, endValue, isRelative, plus, lerp);
    }

    public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false) {
        return add(t => new Member(t, propertyName), m => (float)m.value, (m, v) => m.value = v, endValue, isRelative, plus, lerp);
    }

    public GoTweenConfig vector2Prop(string propertyName, Vector2 endValue, bool isRelative = false) {
        return add(t => new Member(t, propertyName), m => (Vector2)m.value, (m, v) => m.value = v, endValue, isRelative, plus, lerp);
    }

    public GoTweenConfig vector3Prop(string propertyName, Vector3 endValue, bool isRelative = false) {
        return add(t => new Member(t, propertyName), m => (Vector3)m.value, (m, v) => m.value = v, endValue, isRelative, plus, lerp);
    }

    public GoTweenConfig materialColor(Color endValue, string propertyName = "_Color", bool isRelative = false) {
        return add(material, m => m.GetColor(propertyName), (m, v) => m.SetColor(propertyName, v), endValue, isRelative, plus, lerp);
    }

    public GoTweenConfig materialFloat(float endValue, string propertyName, bool isRelative = false) {
        return add(material, m => m.GetFloat(propertyName), (m, v) => m.SetFloat(propertyName, v), endValue, isRelative, plus, lerp);
    }

    public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
    public GoTweenConfig setEaseType(GoEaseType easeType) { this.easeType = easeType; return this; }
    /// <summary>The curve's value at the normalized time replaces the ease.</summary>
    public GoTweenConfig setEaseCurve(AnimationCurve easeCurve) { this.easeCurve = easeCurve; return this; }
    /// <summary>-1 iterations run for ever.</summary>
    public GoTweenConfig setIterations(int iterations, GoLoopType loopType) { this.iterations = iterations; this.loopType = loopType; return this; }
    public GoTweenConfig setUpdateType(GoUpdateType updateType) { this.updateType = updateType; return this; }
    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { onCompleteHandler = onComplete; return this; }

    // A property on whatever resolve finds on the target: from its value at the start to the end.
    GoTweenConfig add<C, T>(Func<object, C> resolve, Func<C, T> get, Action<C, T> set, T endValue, bool isRelative, Func<T, T, T> sum, Func<T, T, float, T> mix) {
        properties.Add(target => {
            C on = resolve(target);
            T a = get(on), b = isRelative ? sum(a, endValue) : endValue;
            return f => set(on, mix(a, b, f));
        });
        return this;
    }

    static Transform tf(object target) {
        return target as Transform ?? (target as Component)?.transform ?? throw new ArgumentException("a Transform property needs a Transform or a component, not " + target);
    }

    static RectTransform rt(object target) {
        return tf(target) as RectTransform ?? throw new ArgumentException("an anchored position needs a RectTransform: " + target);
    }

    static Material material(object target) {
        return target as Material ?? (Material)new Member(target, "material").value;
    }

    // The ends are exact: a * 0 + b * 1 is b.
    static float lerp(float a, float b, float f) { return a * (1f - f) + b * f; }
    static Vector2 lerp(Vector2 a, Vector2 b, float f) { return a * (1f - f) + b * f; }
    static Vector3 lerp(Vector3 a, Vector3 b, float f) { return a * (1f - f) + b * f; }
    static Color lerp(Color a, Color b, float f) { return a * (1f - f) + b * f; }
    static float plus(float a, float b) { return a + b; }
    static Vector2 plus(Vector2 a, Vector2 b) { return a + b; }
    static Vector3 plus(Vector3 a, Vector3 b) { return a + b; }
    static Color plus(Color a, Color b) { return a + b; }

    static float deltaAngle(float from, float to) { return ((to - from) % 360f + 540f) % 360f - 180f; }

    // Spherical interpolation, unclamped so that overshooting eases overshoot the turn too.
    static Quaternion slerp(Quaternion a, Quaternion b, float f) {
        if (f == 0f) return a;
        if (f == 1f) return b;
        float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = 1f;
        if (dot < 0f) { dot = -dot; sign = -1f; }
        float wa = 1f - f, wb = f;
        if (dot < 0.9995f) {
            float angle = MathF.Acos(dot), sin = MathF.Sin(angle);
            wa = MathF.Sin(wa * angle) / sin;
            wb = MathF.Sin(wb * angle) / sin;
        }
        wb *= sign;
        Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        float len = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
    }

    // A field or property of the target by name, the most derived one if a name is hidden.
    sealed class Member {
        readonly object _target;
        readonly PropertyInfo _property;
        readonly FieldInfo _field;

        internal Member(object target, string name) {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            _target = target;
            for (Type t = target.GetType(); t != null && _property == null && _field == null; t = t.BaseType) {
                _property = t.GetProperty(name, flags);
                _field = _property == null ? t.GetField(name, flags) : null;
            }
            if (_property == null && _field == null) throw new MissingMemberException(target.GetType().FullName, name);
        }

        internal object value {
            get { return _property != null ? _property.GetValue(_target) : _field.GetValue(_target); }
            set { if (_property != null) _property.SetValue(_target, value); else _field.SetValue(_target, value); }
        }
    }
}
