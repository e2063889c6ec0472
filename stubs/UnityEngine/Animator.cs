// Stand-in for Unity's Mecanim types (Unity engine): Animator, AnimatorStateInfo, StateMachineBehaviour,
// RuntimeAnimatorController, AnimatorCullingMode. There is no controller asset: the Animator remembers
// the state last played or triggered (a trigger enters the state of its name), and its
// parameters; GetCurrentAnimatorStateInfo answers from that state. A state lasts 1 s (as a Mecanim state
// without motion does), so normalizedTime grows by one each second. The entry state, the tags of
// states and the state machine behaviours on states, which the controller asset would give, are
// private fields the asset table may set; a behaviour hears OnStateEnter and OnStateExit of its state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum AnimatorCullingMode { AlwaysAnimate = 0 }

    public class Animator : Behaviour {
        const float StateLength = 1f;
        static readonly uint[] _crc = new uint[256];

        string _entryState = "";            // the controller's default state
        string[] _stateTags = new string[0]; // "State=Tag" pairs
        string[] _behaviours = new string[0]; // "State=BehaviourType" pairs
        RuntimeAnimatorController _controller;
        // runtime state, fresh for each Animator (a clone starts over, as in Unity)
        int _of, _state;
        float _startTime, _since;
        Dictionary<int, object> _params;
        List<KeyValuePair<int, StateMachineBehaviour>> _made;

        static Animator() {
            for (uint i = 0; i < 256; i++) {
                uint c = i;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                _crc[i] = c;
            }
        }

        /// <summary>The CRC-32 of the name, as Unity's.</summary>
        public static int StringToHash(string name) {
            uint c = 0xFFFFFFFFu;
            foreach (char ch in name ?? "") c = _crc[(c ^ (byte)ch) & 0xFF] ^ (c >> 8);
            return (int)~c;
        }

        public AnimatorCullingMode cullingMode { get; set; }
        /// <summary>A blank controller (no clips) when none was set: the asset is missing.</summary>
        public RuntimeAnimatorController runtimeAnimatorController {
            get { return _controller ?? (_controller = new RuntimeAnimatorController { name = name }); }
            set { _controller = value; }
        }

        void Own() {
            if (_of == GetInstanceID()) return;
            _of = GetInstanceID();
            _params = new Dictionary<int, object>();
            _made = new List<KeyValuePair<int, StateMachineBehaviour>>();
            foreach (string pair in _behaviours) {
                int eq = pair.IndexOf('=');
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(pair.Substring(eq + 1))).FirstOrDefault(t => t != null);
                if (eq > 0 && type != null) _made.Add(new KeyValuePair<int, StateMachineBehaviour>(StringToHash(pair.Substring(0, eq)), (StateMachineBehaviour)Activator.CreateInstance(type, true)));
            }
            _state = StringToHash(_entryState);
            _startTime = 0f;
            _since = Time.time;
        }

        float NormalizedTime() { return _startTime + (Time.time - _since) / StateLength; }

        void Enter(int state, float normalizedTime) {
            Own();
            if (state == _state && float.IsNegativeInfinity(normalizedTime)) return; // already there: not restarted
            int previous = _state;
            if (previous != state) Notify(previous, (b, info) => b.OnStateExit(this, info, 0));
            _state = state;
            _startTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime;
            _since = Time.time;
            if (previous != state) Notify(state, (b, info) => b.OnStateEnter(this, info, 0));
        }

        void Notify(int state, Action<StateMachineBehaviour, AnimatorStateInfo> call) {
            foreach (KeyValuePair<int, StateMachineBehaviour> b in _made.ToArray())
                if (b.Key == state) call(b.Value, new AnimatorStateInfo(state, 0, NormalizedTime()));
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { Enter(StringToHash(stateName), normalizedTime); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { Enter(stateNameHash, normalizedTime); }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { Set(id, true); Enter(id, 0f); }

        void Set(int id, object value) { Own(); _params[id] = value; }
        T Get<T>(int id) { Own(); return _params.TryGetValue(id, out object v) && v is T t ? t : default(T); }

        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public void SetInteger(string name, int value) { Set(StringToHash(name), value); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            Own();
            int tag = 0;
            foreach (string pair in _stateTags) {
                int eq = pair.IndexOf('=');
                if (eq > 0 && StringToHash(pair.Substring(0, eq)) == _state) tag = StringToHash(pair.Substring(eq + 1));
            }
            return new AnimatorStateInfo(_state, tag, NormalizedTime());
        }

        /// <summary>Recorder playback is never started here, so there is none to stop.</summary>
        public void StopPlayback() { }

        /// <summary>The first behaviour of type T on a state; null when the asset table gives none.</summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour { Own(); return _made.Select(b => b.Value).OfType<T>().FirstOrDefault(); }
    }

    public struct AnimatorStateInfo {
        readonly int _name, _tag;
        readonly float _normalizedTime;

        internal AnimatorStateInfo(int name, int tag, float normalizedTime) {
            _name = name; _tag = tag; _normalizedTime = normalizedTime;
        }

        public int shortNameHash { get { return _name; } }
        public float normalizedTime { get { return _normalizedTime; } }
        /// <summary>By short name, or by full path ("Base Layer.Idle").</summary>
        public bool IsName(string name) { return Animator.StringToHash(name.Substring(name.IndexOf('.') + 1)) == _name || Animator.StringToHash(name) == _name; }
        public bool IsTag(string tag) { return Animator.StringToHash(tag) == _tag; }
    }

    /// <summary>Comes with a controller asset; here the asset table names them (Animator._behaviours).</summary>
    public abstract class StateMachineBehaviour : Object {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class RuntimeAnimatorController : Object {
        public AnimationClip[] animationClips { get; } = new AnimationClip[0];
    }
}
