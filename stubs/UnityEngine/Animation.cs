// Stand-in for Unity's legacy animation (Unity engine): Animation, AnimationState, AnimationClip,
// QueueMode. Nothing moves: an Animation remembers which of its states play, and each state's time
// runs with game time at its speed until the clip's length is reached (clips play once). The indexer
// and GetClip give a state and a clip for any name (the art is missing); a blank clip lasts 1 s. The
// clips' animation events, which the clip assets would carry, are a private field the asset table may set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public sealed class AnimationClip : Object {
        float _length = 1f;
        public AnimationClip() { name = ""; }
        public float length { get { return _length; } }
    }

    [Serializable] // so that Instantiate gives a clone its own states
    public sealed class AnimationState {
        float _time, _mark, _speed = 1f;
        bool _on;
        internal int plays; // counts the starts, so that an event waits for its own play only

        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        /// <summary>Game time since the state started (or was set), at its speed; held while it waits in a queue.</summary>
        public float time {
            get { return _on ? _time + Mathf.Max(0f, Time.time - _mark) * _speed : _time; }
            set { _time = value; _mark = Mathf.Max(_mark, Time.time); }
        }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
        public float speed { get { return _speed; } set { _time = time; _mark = Mathf.Max(_mark, Time.time); _speed = value; } }
        public bool enabled { get { return _on && time < length; } set { if (value) Start(Time.time); else { _time = time; _on = false; } } }

        /// <summary>Plays from the time set on it, or from 0 once it has run out.</summary>
        internal void Start(float at) { _time = _on && time >= length ? 0f : time; _on = true; _mark = at; plays++; }
        internal void Stop() { _on = false; _time = 0f; }
        internal float Remaining { get { return !enabled ? 0f : _speed > 0f ? (length - time) / _speed : float.PositiveInfinity; } }
    }

    public sealed class Animation : Behaviour, IEnumerable {
        List<AnimationState> _states = new List<AnimationState>();
        string[] _events = new string[0]; // "clip=Function@time" pairs, the clips' animation events

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public AnimationState this[string name] { get { return State(name); } }
        public bool isPlaying { get { return _states.Any(s => s.enabled); } }

        AnimationState State(string name) {
            AnimationState s = _states.FirstOrDefault(x => x.name == name);
            if (s == null) _states.Add(s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name } });
            return s;
        }

        public bool IsPlaying(string name) { AnimationState s = _states.FirstOrDefault(x => x.name == name); return s != null && s.enabled; }
        public AnimationClip GetClip(string name) { return State(name).clip; }
        public void AddClip(AnimationClip clip, string newName) { State(newName).clip = clip; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation) {
            AnimationState s = State(animation);
            foreach (AnimationState other in _states) if (other != s) other.Stop();
            s.Start(Time.time);
            Schedule(s);
            return true;
        }
        /// <summary>No blending here: the fade ends at once.</summary>
        public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }
        /// <summary>CompleteOthers starts it from 0 when the states playing now have run out.</summary>
        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers) {
            if (queue == QueueMode.PlayNow) { Play(animation); return State(animation); }
            AnimationState s = State(animation);
            float wait = _states.Where(x => x != s).Select(x => x.Remaining).DefaultIfEmpty(0f).Max();
            s.Stop();
            s.Start(Time.time + wait);
            Schedule(s);
            return s;
        }

        /// <summary>An event of the clip calls its function on the scripts of this object (as SendMessage)
        /// when the state's time passes the event's, unless the state stops or starts again first; an
        /// event the play starts past is skipped. A coroutine of the object's first script waits for it.</summary>
        void Schedule(AnimationState s) {
            MonoBehaviour host = GetComponent<MonoBehaviour>();
            foreach (string pair in _events) {
                int eq = pair.IndexOf('='), at = pair.LastIndexOf('@');
                if (eq <= 0 || at < eq || pair.Substring(0, eq) != s.name || host == null || !host.isActiveAndEnabled) continue;
                float time = float.Parse(pair.Substring(at + 1), CultureInfo.InvariantCulture);
                if (s.time <= time) host.StartCoroutine(Fire(s, s.plays, pair.Substring(eq + 1, at - eq - 1), time));
            }
        }

        IEnumerator Fire(AnimationState s, int play, string function, float time) {
            while (s.plays == play && s.enabled && s.time < time) yield return null;
            if (s.plays == play && s.time >= time) gameObject.SendMessage(function, SendMessageOptions.DontRequireReceiver);
        }

        public IEnumerator GetEnumerator() { return _states.ToList().GetEnumerator(); }
    }
}
