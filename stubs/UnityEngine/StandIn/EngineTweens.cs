// Stand-in engine part: steps the DOTween stand-in once a frame (engine not available here).
namespace StandIn
{
    public static partial class Engine
    {
        /// <summary>dt is the scaled delta; tweens created in this frame wait for the next one.</summary>
        static partial void StepTweens(float dt) { DG.Tweening.DOTween.Step(dt); }

        /// <summary>Drops every tween without callbacks.</summary>
        static partial void ResetTweens() { DG.Tweening.DOTween.Clear(); }
    }
}
