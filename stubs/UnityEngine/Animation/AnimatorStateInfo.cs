// Stand-in for UnityEngine.AnimatorStateInfo (engine not available here).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float length { get; internal set; }
        /// <summary>Time in the state / length; the integer part counts completed loops.</summary>
        public float normalizedTime { get; internal set; }
        public bool loop { get; internal set; }
        public float speed { get; internal set; }
        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == fullPathHash || h == shortNameHash;
        }
    }
}
