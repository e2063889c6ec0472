// Stand-in for UnityEngine.ParticleSystem (Unity engine): a plain holder. It remembers whether it
// plays (Play/Stop, with its child systems by default), how many particles it was asked to emit
// (Emit adds, Clear empties) and its settings (Unity's defaults); nothing is simulated or drawn.
// As in Unity, it comes with its ParticleSystemRenderer.
namespace UnityEngine {
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component {
        bool _playing;
        bool _emissionEnabled = true;
        float _duration = 5f;

        public bool isPlaying { get { return _playing; } }
        public int particleCount { get; private set; }
        public float startSpeed { get; set; } = 5f;
        public float startDelay { get; set; }
        public float duration { get { return _duration; } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

        public void Play(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p._playing = true; }
        public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p._playing = false; }
        public void Clear(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.particleCount = 0; }
        public void Emit(int count) { particleCount += Mathf.Max(0, count); }

        /// <summary>A view of the system's emission settings; writes go to the system, as in Unity.</summary>
        public struct EmissionModule {
            readonly ParticleSystem _system;
            internal EmissionModule(ParticleSystem system) { _system = system; }
            public bool enabled { get { return _system._emissionEnabled; } set { _system._emissionEnabled = value; } }
        }
    }
}
