// Stand-in for the Unity engine: UnityEngine.AnimatorStateInfo, a snapshot of an Animator's state (see Animator.cs for how names are known).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly Animator.Layer owner;
        readonly int epoch;
        readonly string name;
        readonly float time, stateSpeed;

        internal AnimatorStateInfo(Animator.Layer owner, int epoch, string name, float normalizedTime, float speed)
        {
            this.owner = owner; this.epoch = epoch; this.name = name; time = normalizedTime; stateSpeed = speed;
        }

        public float normalizedTime { get { return time; } }
        /// <summary>
        /// Always 1, unlike Unity, which gives the state's length in seconds.
        /// </summary>
        public float length { get { return 1f; } }
        public float speed { get { return stateSpeed; } }
        public float speedMultiplier { get { return 1f; } }
        public bool loop { get { return false; } }
        string Name { get { return owner == null ? null : name ?? owner.CurrentName(epoch); } }
        public int shortNameHash { get { var n = Name; return n == null ? 0 : Animator.StringToHash(n); } }
        public int fullPathHash { get { var n = Name; return n == null ? 0 : Animator.StringToHash("Base Layer." + n); } }
        public int nameHash { get { return fullPathHash; } }
        public int tagHash { get { return shortNameHash; } }

        public bool IsName(string name) { return owner != null && owner.Matches(epoch, name); }
        /// <summary>
        /// Treats the tag as a state name, while Unity checks the state's tag.
        /// </summary>
        public bool IsTag(string tag) { return IsName(tag); }
    }
}
