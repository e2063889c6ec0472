// Stand-in for UnityEngine.Gradient, GradientColorKey and GradientAlphaKey (Unity engine): colour
// and alpha keys blended linearly by time; a new gradient is opaque white, as in Unity.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Evaluate blends colour and alpha keys separately and linearly, holding the first or last key
    /// outside their range; unlike Unity's Gradient, no blend mode is read.
    /// </summary>
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            int n = m_ColorKeys.Length;
            if (n > 0)
            {
                int i = 0;
                while (i < n && m_ColorKeys[i].time < time) i++;
                if (i == 0) c = m_ColorKeys[0].color;
                else if (i == n) c = m_ColorKeys[n - 1].color;
                else
                {
                    GradientColorKey l = m_ColorKeys[i - 1], r = m_ColorKeys[i];
                    c = Color.Lerp(l.color, r.color, r.time > l.time ? (time - l.time) / (r.time - l.time) : 1f);
                }
            }
            float alpha = 1f;
            n = m_AlphaKeys.Length;
            if (n > 0)
            {
                int i = 0;
                while (i < n && m_AlphaKeys[i].time < time) i++;
                if (i == 0) alpha = m_AlphaKeys[0].alpha;
                else if (i == n) alpha = m_AlphaKeys[n - 1].alpha;
                else
                {
                    GradientAlphaKey l = m_AlphaKeys[i - 1], r = m_AlphaKeys[i];
                    alpha = Mathf.Lerp(l.alpha, r.alpha, r.time > l.time ? (time - l.time) / (r.time - l.time) : 1f);
                }
            }
            c.a = alpha;
            return c;
        }
    }
}
