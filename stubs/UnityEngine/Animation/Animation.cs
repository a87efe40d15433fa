// Stand-in for the legacy UnityEngine.Animation, AnimationState and AnimationClip (engine not
// available here). One state per Animation (its clip); it plays for the clip's length of game time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        [SerializeField] float clipLength;
        public AnimationClip() { }
        public float length => clipLength;
    }

    public class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public float length => clip != null ? clip.length : 0f;
        public float speed = 1f;
        public float time;
        public bool enabled;
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;

        static readonly List<Animation> all = new List<Animation>();
        AnimationState state;

        public Animation() { all.Add(this); }

        AnimationState State => state != null && state.clip == clip ? state : state = new AnimationState { clip = clip };

        /// <summary>Plays the default clip from its start; false when there is none.</summary>
        public bool Play()
        {
            if (clip == null) return false;
            State.enabled = true;
            State.time = 0f;
            return true;
        }

        public void Stop() { if (clip != null) { State.enabled = false; State.time = 0f; } }

        public IEnumerator GetEnumerator()
        {
            if (clip != null) yield return State;
        }

        // Switching on plays (playAutomatically) and off stops, noticed at the next step.
        bool wasOn;

        internal static void StepAll(float dt)
        {
            all.RemoveAll(a => a == null);
            foreach (var a in all.ToArray())
            {
                if (a == null) continue;
                bool on = a.isActiveAndEnabled;
                if (on != a.wasOn) { if (!on) a.Stop(); else if (a.playAutomatically) a.Play(); }
                a.wasOn = on;
                if (!on || a.clip == null || !a.State.enabled) continue;
                var s = a.State;
                s.time += dt * s.speed;
                if (s.time >= s.length) { s.enabled = false; s.time = 0f; }
            }
        }

        internal static void ResetAll() => all.Clear();
    }
}
