// Stand-in engine, part 3 (engine not available here): steps animators, legacy animations and audio sources.
using UnityEngine;

namespace StandIn
{
    public static partial class Engine
    {
        static partial void StepAnimation(float dt)
        {
            Animator.StepAll(dt);
            UnityEngine.Animation.StepAll(dt);
            AudioSource.StepAll(dt);
        }

        static partial void ResetAnimation()
        {
            Animator.ResetAll();
            UnityEngine.Animation.ResetAll();
            AudioSource.ResetAll();
        }
    }
}
