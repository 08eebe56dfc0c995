// Stand-in for the Unity engine: UnityEngine.Animator, a holder of its parameters and of the state it is in.
// With no controller graph to follow, states are tracked from the calls: Play names a state; a parameter
// change starts a transition to a state whose name is not known, which takes the first name that a caller
// asks about unless that name is one it cannot be (the state left, or "Hide"/"Close"/"Out" when the change
// opens, "Show"/"Open"/"In"/"Loop" when it closes). A state plays for FramesPerState frames
// (normalizedTime 0 to 1), stays one more length, then moves on the same way, as exit-time transitions do (from a
// closing state such as "LeftOut" to its "Hide", not to an opening one).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash { get { return Animator.StringToHash(name); } }
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        public const int FramesPerState = 10;
        static readonly string[] Closing = { "Hide", "Close", "Out" };
        static readonly string[] Opening = { "Show", "Open", "In", "Loop" };
        static readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();

        readonly Dictionary<string, AnimatorControllerParameter> parms = new Dictionary<string, AnimatorControllerParameter>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly List<string> layerNames = new List<string> { "Base Layer" };
        readonly List<Layer> layers = new List<Layer>();

        // The state of one layer; a new epoch begins at each change of state.
        internal sealed class Layer
        {
            internal Animator owner;
            internal string state;                     // null while the name is not known
            internal HashSet<string> notStates = new HashSet<string>(Closing);
            internal int start = Now, epoch;
            internal float startOffset;

            internal float NormalizedTime { get { return startOffset + (Now - start) * owner.speed / FramesPerState; } }

            internal void Enter(string name, float offset, HashSet<string> not)
            {
                state = name; startOffset = offset; start = Now; epoch++;
                notStates = not ?? new HashSet<string>();
            }

            // After a state has played two lengths, its exit-time transition is taken: a closing state (e.g. "LeftOut")
            // goes on to one that is not an opening one (its "Hide"), any other to one that is not a closing one.
            internal void Advance()
            {
                bool closing = state != null && Array.Exists(Closing, c => state.Contains(c));
                if (state != null && NormalizedTime >= 2f) Enter(null, 0f, new HashSet<string>(closing ? Opening : Closing) { state });
            }

            internal void Requested(bool closes)
            {
                var not = new HashSet<string>(closes ? Opening : Closing);
                if (state != null) not.Add(state);
                Enter(null, 0f, not);
            }

            internal bool Matches(int infoEpoch, string name)
            {
                if (name == null) return false;
                name = Short(name);
                if (infoEpoch != epoch || state != null) return state == name;
                if (notStates.Contains(name)) return false;
                state = name;
                return true;
            }
            internal string CurrentName(int infoEpoch) { return infoEpoch == epoch ? state : null; }
        }

        Layer GetLayer(int index)
        {
            if (index < 0) index = 0;
            while (layers.Count <= index) layers.Add(new Layer { owner = this });
            return layers[index];
        }
        void Requested(bool closes) { GetLayer(0); foreach (var l in layers) l.Requested(closes); }

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool applyRootMotion { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public int layerCount { get { return layerNames.Count; } }
        public bool isInitialized { get { return true; } }
        public AnimatorControllerParameter[] parameters { get { return new List<AnimatorControllerParameter>(parms.Values).ToArray(); } }
        public int parameterCount { get { return parms.Count; } }

        static int Now { get { return Time.frameCount; } }

        public static int StringToHash(string name)
        {
            if (name == null) return 0;
            uint h = 2166136261;
            foreach (char c in name) { h ^= c; h *= 16777619; }
            int r = (int)h;
            lock (hashNames) hashNames[r] = name;
            return r;
        }
        static string NameOf(int hash) { string n; lock (hashNames) return hashNames.TryGetValue(hash, out n) ? n : hash.ToString(); }
        static string Short(string n) { int i = n.LastIndexOf('.'); return i >= 0 ? n.Substring(i + 1) : n; }

        AnimatorControllerParameter Param(string name, AnimatorControllerParameterType type)
        {
            AnimatorControllerParameter p;
            if (!parms.TryGetValue(name, out p)) { p = new AnimatorControllerParameter { name = name, type = type }; parms[name] = p; StringToHash(name); }
            return p;
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (float.IsInfinity(normalizedTime) || float.IsNaN(normalizedTime)) normalizedTime = 0f;
            GetLayer(layer).Enter(Short(stateName), normalizedTime, null);
        }
        public void Play(int stateNameHash) { Play(NameOf(stateNameHash), -1, 0f); }
        public void Play(int stateNameHash, int layer) { Play(NameOf(stateNameHash), layer, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { Play(NameOf(stateNameHash), layer, normalizedTime); }
        public void CrossFade(string stateName, float duration) { Play(stateName); }
        public void CrossFade(string stateName, float duration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float duration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
        public void CrossFade(int hash, float duration) { Play(hash); }
        public void CrossFade(int hash, float duration, int layer) { Play(hash, layer); }

        public void SetBool(string name, bool value)
        {
            Param(name, AnimatorControllerParameterType.Bool);
            object old;
            if (values.TryGetValue(name, out old) && old is bool b && b == value) return;
            values[name] = value;
            string word = name.StartsWith("Is", StringComparison.OrdinalIgnoreCase) ? name.Substring(2) : name;
            bool closingWord = Array.Exists(Closing, c => word.StartsWith(c, StringComparison.OrdinalIgnoreCase)) || word.Equals("Fadeout", StringComparison.OrdinalIgnoreCase);
            bool openingWord = word.StartsWith("Show", StringComparison.OrdinalIgnoreCase) || word.StartsWith("Open", StringComparison.OrdinalIgnoreCase);
            Requested(closingWord ? value : openingWord && !value);
        }
        public void SetBool(int id, bool value) { SetBool(NameOf(id), value); }
        public bool GetBool(string name) { object v; return values.TryGetValue(name, out v) && v is bool b && b; }
        public bool GetBool(int id) { return GetBool(NameOf(id)); }

        public void SetInteger(string name, int value)
        {
            Param(name, AnimatorControllerParameterType.Int);
            object old;
            if (values.TryGetValue(name, out old) && old is int i && i == value) return;
            values[name] = value;
            Requested(false);
        }
        public void SetInteger(int id, int value) { SetInteger(NameOf(id), value); }
        public int GetInteger(string name) { object v; return values.TryGetValue(name, out v) && v is int i ? i : 0; }
        public int GetInteger(int id) { return GetInteger(NameOf(id)); }

        public void SetFloat(string name, float value) { Param(name, AnimatorControllerParameterType.Float); values[name] = value; }
        public void SetFloat(int id, float value) { SetFloat(NameOf(id), value); }
        public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) && v is float f ? f : 0f; }
        public float GetFloat(int id) { return GetFloat(NameOf(id)); }

        // A trigger starts its transition at once and is then used up.
        public void SetTrigger(string name)
        {
            Param(name, AnimatorControllerParameterType.Trigger);
            Requested(false);
        }
        public void SetTrigger(int id) { if (id != 0) SetTrigger(NameOf(id)); }
        public void ResetTrigger(string name) { Param(name, AnimatorControllerParameterType.Trigger); }
        public void ResetTrigger(int id) { if (id != 0) ResetTrigger(NameOf(id)); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var l = GetLayer(layerIndex);
            l.Advance();
            return new AnimatorStateInfo(l, l.epoch, l.state, l.NormalizedTime, speed);
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
        public bool IsInTransition(int layerIndex) { return false; }
        public bool HasState(int layerIndex, int stateID) { return true; }
        public void Rebind() { layers.Clear(); values.Clear(); }

        // For the engine to call when the Animator becomes active again: as in Unity, parameters and states start over.
        internal void Reenabled() { if (!keepAnimatorControllerStateOnDisable) Rebind(); }
        public void Update(float deltaTime) { }
        public void StopPlayback() { }
        // Layers are known by the names asked for, in the order asked.
        public int GetLayerIndex(string layerName)
        {
            int i = layerNames.IndexOf(layerName);
            if (i < 0) { layerNames.Add(layerName); i = layerNames.Count - 1; }
            return i;
        }
        public string GetLayerName(int layerIndex) { return layerIndex >= 0 && layerIndex < layerNames.Count ? layerNames[layerIndex] : null; }
        public float GetLayerWeight(int layerIndex) { return 1f; }
        public void SetLayerWeight(int layerIndex, float weight) { }
    }
}
