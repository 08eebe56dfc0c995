// Stand-in for the Unity engine: UnityEngine.Animation (the legacy player), AnimationState and AnimationClip as holders; a clip plays for its length in time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    public sealed class AnimationState
    {
        internal float started = -1f;
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time { get { return enabled && started >= 0f ? (Time.time - started) * speed : 0f; } set { started = Time.time - (speed != 0f ? value / speed : 0f); } }
        public float normalizedTime { get { return length > 0f ? time / length : 1f; } set { time = value * length; } }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name] { get { AnimationState s; return name != null && states.TryGetValue(name, out s) ? s : null; } }
        public int GetClipCount() { return states.Count; }
        public AnimationClip GetClip(string name) { var s = this[name]; return s != null ? s.clip : null; }
        public void AddClip(AnimationClip c, string name)
        {
            states[name] = new AnimationState { name = name, clip = c, wrapMode = c != null ? c.wrapMode : WrapMode.Default };
            if (clip == null) clip = c;
        }
        public void RemoveClip(string name) { states.Remove(name); }

        bool Running(AnimationState s)
        {
            if (!s.enabled) return false;
            if (s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && s.wrapMode != WrapMode.ClampForever && s.normalizedTime >= 1f) s.enabled = false;
            return s.enabled;
        }
        public bool isPlaying { get { foreach (var s in states.Values) if (Running(s)) return true; return false; } }
        public bool IsPlaying(string name) { var s = this[name]; return s != null && Running(s); }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(string name, PlayMode mode)
        {
            var s = this[name];
            if (s == null) return false;
            // Every other state is stopped whatever the mode or layer, where Unity's StopSameLayer
            // stops only the same layer.
            foreach (var o in states.Values) if (o != s) o.enabled = false;
            s.enabled = true; s.started = Time.time;
            return true;
        }
        /// <summary>
        /// No blending: the clip starts at once, unlike Unity, which fades weights over fadeLength.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
        /// <summary>
        /// Plays at once rather than after the current clip ends as Unity does, and the queue mode
        /// is ignored.
        /// </summary>
        public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
        public AnimationState PlayQueued(string name, QueueMode queue) { Play(name); return this[name]; }
        public AnimationState CrossFadeQueued(string name) { Play(name); return this[name]; }
        public AnimationState CrossFadeQueued(string name, float fadeLength) { Play(name); return this[name]; }
        public void Stop() { foreach (var s in states.Values) s.enabled = false; }
        public void Stop(string name) { var s = this[name]; if (s != null) s.enabled = false; }
        /// <summary>
        /// Does nothing here, while Unity applies the current states to the object.
        /// </summary>
        public void Sample() { }
        public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
    }
}
