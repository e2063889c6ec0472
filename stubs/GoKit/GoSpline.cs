// Stand-in for GoKit's GoSpline (GoKit tween library): a path through a list of nodes. Two nodes (or
// useStraightLines) give straight lines from node to node; three a quadratic Bezier curve whose middle
// node is the control point; more a Catmull-Rom spline from the second node to the last but one, the
// end nodes serving as control points. buildPath measures the path so that getPointOnPath moves at an
// even speed along it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoSpline {
    const int Samples = 100;
    readonly Vector3[] _nodes;
    readonly bool _straight;
    float[] _lengths; // path length up to each of the evenly spaced samples of the curve parameter

    public GoSpline(List<Vector3> nodes, bool useStraightLines = false) {
        _nodes = nodes.ToArray();
        _straight = useStraightLines || _nodes.Length < 3;
    }

    public GoSpline(Vector3[] nodes) : this(new List<Vector3>(nodes)) { }

    public void buildPath() {
        _lengths = new float[Samples + 1];
        Vector3 last = curve(0f);
        for (int i = 1; i <= Samples; i++) {
            Vector3 p = curve(i / (float)Samples);
            _lengths[i] = _lengths[i - 1] + Vector3.Distance(last, p);
            last = p;
        }
    }

    /// <summary>The point at this fraction (0 to 1) of the path's length.</summary>
    public Vector3 getPointOnPath(float t) {
        if (_lengths == null) buildPath();
        float total = _lengths[Samples];
        if (t <= 0f || t >= 1f || total <= 0f) return curve(Mathf.Clamp01(t));
        float d = t * total;
        int i = Array.BinarySearch(_lengths, d);
        if (i < 0) i = ~i;
        float span = _lengths[i] - _lengths[i - 1];
        return curve((i - 1 + (span > 0f ? (d - _lengths[i - 1]) / span : 0f)) / Samples);
    }

    /// <summary>Nothing is drawn in the headless player.</summary>
    public void drawGizmos(float resolution) { }

    // The curve at parameter u (0 to 1), spread evenly over its segments; exact nodes at the ends.
    Vector3 curve(float u) {
        Vector3[] p = _nodes;
        if (p.Length < 2) return p[0];
        int n = _straight ? p.Length - 1 : p.Length == 3 ? 1 : p.Length - 3;
        int i = Math.Min((int)(u * n), n - 1);
        float t = u * n - i, s = 1f - t;
        if (_straight) return p[i] * s + p[i + 1] * t;
        if (p.Length == 3) return p[0] * (s * s) + p[1] * (2f * s * t) + p[2] * (t * t);
        if (t <= 0f) return p[i + 1];
        if (t >= 1f) return p[i + 2];
        Vector3 a = p[i], b = p[i + 1], c = p[i + 2], e = p[i + 3];
        return 0.5f * (2f * b + (c - a) * t + (2f * a - 5f * b + 4f * c - e) * (t * t) + (3f * b - a - 3f * c + e) * (t * t * t));
    }
}
