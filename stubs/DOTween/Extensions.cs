// Stand-in for DOTween's extension methods (DG.Tweening: settings, controls, shortcuts); library not available here.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t) { return s.Add(s.duration, t, null); }
        public static Sequence Join(this Sequence s, Tween t) { return s.Add(s.LastStart, t, null); }
        public static Sequence AppendInterval(this Sequence s, float interval) { return s.Interval(interval); }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { return s.Add(s.duration, null, callback); }

        /// <summary>Replaces the tween's OnComplete callback (as the library does).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>Fired at the end of every loop, the last one included, before OnComplete.</summary>
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (!t.started) t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { return SetLoops(t, loops, t.loopType); }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.started || t.parent != null) return t;
            t.loops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
            t.loopType = loopType;
            return t;
        }
    }

    /// <summary>Controls. Nested tweens (inside a Sequence) ignore them, as in the library.</summary>
    public static class TweenExtensions
    {
        /// <summary>Jumps to the end and fires OnComplete (not step or nested callbacks); endless loops ignore it.</summary>
        public static void Complete(this Tween t) { if (t != null) t.CompleteNow(); }
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed || t.parent != null) return;
            if (complete) t.CompleteNow();
            t.KillNow();
        }
        public static bool IsPlaying(this Tween t) { return t != null && !t.killed && t.parent == null && t.playing; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null && t.parent == null) t.playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && !t.killed && t.parent == null && !(t.backwards ? t.elapsed <= 0 : t.done)) t.playing = true;
            return t;
        }
        public static void PlayForward(this Tween t) { if (t != null) { t.backwards = false; t.Play(); } }
        public static void PlayBackwards(this Tween t) { if (t != null) { t.backwards = true; t.Play(); } }
    }

    /// <summary>Shortcut tweens. Targets: the transform / graphic / material / camera called on.</summary>
    public static class ShortcutExtensions
    {
        internal static TweenerCore<T1, T2, O> Make<T1, T2, O>(object target, float duration, Func<Action<float>> setup) where O : struct
        {
            var t = new TweenerCore<T1, T2, O>();
            t.target = target; t.duration = duration; t.setup = setup;
            return DOTween.Add(t);
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> V3(object target, float d, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            return Make<Vector3, Vector3, VectorOptions>(target, d, () => { Vector3 a = get(); return k => set(a + (end - a) * k); });
        }

        static TweenerCore<Vector3, Vector3, VectorOptions> Axis(Transform t, float d, bool local, int axis, float end)
        {
            return Make<Vector3, Vector3, VectorOptions>(t, d, () =>
            {
                Vector3 p0 = local ? t.localPosition : t.position;
                float a = axis == 0 ? p0.x : p0.y;
                return k =>
                {
                    Vector3 p = local ? t.localPosition : t.position;
                    if (axis == 0) p.x = a + (end - a) * k; else p.y = a + (end - a) * k;
                    if (local) t.localPosition = p; else t.position = p;
                };
            });
        }

        static Color Lerp(Color a, Color b, float k)
        {
            return new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);
        }

        /// <summary>
        /// The snapping argument here, and in DOMoveX, DOMoveY, DOLocalMoveX and DOAnchorPos below,
        /// is ignored in this stub, so positions are never rounded; DOTween snaps the tweened
        /// values to whole numbers when it is true.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        { return V3(t, duration, () => t.position, v => t.position = v, endValue); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        { return Axis(t, duration, false, 0, endValue); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        { return Axis(t, duration, false, 1, endValue); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        { return Axis(t, duration, true, 0, endValue); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, Vector3 endValue, float duration)
        { return V3(t, duration, () => t.localScale, v => t.localScale = v, endValue); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, float endValue, float duration)
        { return DOScale(t, new Vector3(endValue, endValue, endValue), duration); }

        /// <summary>
        /// Turns with Transform.Rotate about the local axis of endValue. LocalAxisAdd turns by endValue;
        /// Fast turns by the shortest per-axis difference from localEulerAngles to endValue (exact for one axis).
        /// </summary>
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make<Quaternion, Vector3, QuaternionOptions>(t, duration, () =>
            {
                Vector3 by = endValue;
                if (mode == RotateMode.Fast)
                {
                    Vector3 e = t.localEulerAngles;
                    by = new Vector3(DeltaAngle(e.x, endValue.x), DeltaAngle(e.y, endValue.y), DeltaAngle(e.z, endValue.z));
                }
                float mag = by.magnitude, turned = 0f;
                Vector3 axis = mag > 0 ? by / mag : new Vector3(0, 0, 1);
                return k => { float a = mag * k; t.Rotate(axis, a - turned); turned = a; };
            });
        }

        static float DeltaAngle(float a, float b)
        {
            float d = (b - a) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>
        /// snapping is ignored here too; DOTween would round the anchored position to whole numbers
        /// when it is true.
        /// </summary>
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
        {
            return Make<Vector2, Vector2, VectorOptions>(t, duration, () =>
            {
                Vector2 a = t.anchoredPosition;
                return k => t.anchoredPosition = a + (endValue - a) * k;
            });
        }

        /// <summary>Tweens only the alpha of the graphic's color (Image included).</summary>
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic g, float endValue, float duration)
        {
            return Make<Color, Color, ColorOptions>(g, duration, () =>
            {
                float a = g.color.a;
                return k => { Color c = g.color; c.a = a + (endValue - a) * k; g.color = c; };
            });
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic g, Color endValue, float duration)
        {
            return Make<Color, Color, ColorOptions>(g, duration, () => { Color a = g.color; return k => g.color = Lerp(a, endValue, k); });
        }

        /// <summary>Tweens a material color property through Material.GetColor/SetColor.</summary>
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material m, Color endValue, string property, float duration)
        {
            return Make<Color, Color, ColorOptions>(m, duration, () => { Color a = m.GetColor(property); return k => m.SetColor(property, Lerp(a, endValue, k)); });
        }

        public static TweenerCore<float, float, FloatOptions> DOOrthoSize(this Camera c, float endValue, float duration)
        {
            return Make<float, float, FloatOptions>(c, duration, () => { float a = c.orthographicSize; return k => c.orthographicSize = a + (endValue - a) * k; });
        }

        /// <summary>
        /// Shakes the camera's localPosition in the XY plane around where it was, changing direction about
        /// vibrato times a second, shrinking to nothing if fadeOut; it ends where it started. Linear.
        /// </summary>
        public static Tweener DOShakePosition(this Camera c, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            var t = Make<Vector3, Vector3[], Vector3ArrayOptions>(c, duration, () =>
            {
                Transform tr = c.transform;
                Vector3 a = tr.localPosition;
                float shakes = Math.Max(1f, vibrato * duration);
                return k =>
                {
                    float amp = k >= 1f ? 0f : strength * (fadeOut ? 1f - k : 1f);
                    // The randomness argument is ignored in this stub: each shake turns the
                    // direction by a fixed 2.4 radians, so every shake of the same duration traces
                    // the same path. DOTween instead picks each new direction at random within the
                    // randomness range.
                    float ang = (int)(k * shakes) * 2.4f;
                    tr.localPosition = a + new Vector3((float)Math.Cos(ang), (float)Math.Sin(ang), 0f) * amp;
                };
            });
            t.ease = Ease.Linear;
            return t;
        }

        /// <summary>Kills the running tweens whose target is this component (e.g. transform); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.ByTarget(target, t => t.Kill(complete)); }
        public static int DOPause(this Component target) { return DOTween.ByTarget(target, t => t.Pause()); }
        public static int DOPlay(this Component target) { return DOTween.ByTarget(target, t => t.Play()); }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }
    public struct FloatOptions { }
    public struct ColorOptions { }
    public struct QuaternionOptions { }
    public struct Vector3ArrayOptions { }
}
