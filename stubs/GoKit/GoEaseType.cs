// Stand-in for GoKit's GoEaseType and its easing equations (GoKit tween library): the eases the game
// names, as functions of the normalized time 0..1 that are exactly 0 and 1 at the ends.
using System;

/// <summary>
/// This stub's enum holds only some of GoKit's ease types; GoKit's also has ones such as QuadIn,
/// CubicIn and ElasticOut, so the numbers behind these members differ from GoKit's.
/// </summary>
public enum GoEaseType { Linear, SineIn, SineOut, SineInOut, QuadInOut, CubicOut, ExpoIn, ExpoOut, CircIn, CircOut, BackIn, BackOut, BackInOut, BounceOut }

static class GoEasing {
    const float Back = 1.70158f, BackInOut = Back * 1.525f;

    internal static float ease(GoEaseType type, float t) {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        float u = t - 1f;
        switch (type) {
            case GoEaseType.SineIn: return 1f - MathF.Cos(t * MathF.PI / 2f);
            case GoEaseType.SineOut: return MathF.Sin(t * MathF.PI / 2f);
            case GoEaseType.SineInOut: return (1f - MathF.Cos(t * MathF.PI)) / 2f;
            case GoEaseType.QuadInOut: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
            case GoEaseType.CubicOut: return 1f + u * u * u;
            case GoEaseType.ExpoIn: return MathF.Pow(2f, 10f * u);
            case GoEaseType.ExpoOut: return 1f - MathF.Pow(2f, -10f * t);
            case GoEaseType.CircIn: return 1f - MathF.Sqrt(1f - t * t);
            case GoEaseType.CircOut: return MathF.Sqrt(1f - u * u);
            case GoEaseType.BackIn: return t * t * ((Back + 1f) * t - Back);
            case GoEaseType.BackOut: return u * u * ((Back + 1f) * u + Back) + 1f;
            case GoEaseType.BackInOut:
                float v = 2f * t;
                if (v < 1f) return v * v * ((BackInOut + 1f) * v - BackInOut) / 2f;
                v -= 2f;
                return (v * v * ((BackInOut + 1f) * v + BackInOut) + 2f) / 2f;
            case GoEaseType.BounceOut: return bounceOut(t);
            default: return t;
        }
    }

    static float bounceOut(float t) {
        const float k = 7.5625f, d = 2.75f;
        if (t < 1f / d) return k * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
        t -= 2.625f / d;
        return k * t * t + 0.984375f;
    }
}
