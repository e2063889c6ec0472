// Stand-in for UnityEngine.AudioClip and UnityEngine.AudioSource (Unity engine): silent. A source
// remembers its clip and settings and whether it plays: from the end of a PlayDelayed delay
// until the clip's length has passed in real time, or until Stop; a looping one until Stop. Pause
// holds it where it is until UnPause. A blank clip has no samples (length 0).
namespace UnityEngine {
    public sealed class AudioClip : Object {
        float _length = 0f;
        AudioClip() { name = ""; }
        public float length { get { return _length; } }
    }

    public sealed class AudioSource : Behaviour {
        bool _on, _paused;
        float _start, _pausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float panStereo { get; set; }

        float Length(AudioClip c) { return c != null ? c.length / Mathf.Max(Mathf.Abs(pitch), 1e-6f) : 0f; }
        public bool isPlaying {
            get {
                float now = Time.unscaledTime;
                return _on && (loop || now < _start + Length(clip));
            }
        }

        public void PlayDelayed(float delay) { _on = true; _paused = false; _start = Time.unscaledTime + Mathf.Max(0f, delay); }
        public void Stop() { _on = false; _paused = false; }
        public void Pause() { if (_on) { _paused = true; _on = false; _pausedAt = Time.unscaledTime; } }
        public void UnPause() { if (_paused) { _paused = false; _on = true; _start += Time.unscaledTime - _pausedAt; } }
    }
}
