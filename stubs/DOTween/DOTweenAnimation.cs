// Stand-in for DOTween's animation components (DOTweenAnimation, DOTweenPath, ABSAnimationComponent); library not available here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public abstract class ABSAnimationComponent : MonoBehaviour
    {
        /// <summary>The component's tween (runtime state, not copied by Instantiate); null until created.</summary>
        [NonSerialized] public Tween tween;
    }
}

namespace DG.Tweening
{
    /// <summary>Move: anchoredPosition (x, y of endValueV3) on a RectTransform, else position.</summary>
    public enum DOTweenAnimationType { None, Move, LocalMove, Rotate, Scale, Color, Fade }

    /// <summary>
    /// Inspector-set tween of its own object. The tween is made at Start (or at the first DO* call if
    /// earlier), paused unless autoPlay; its target is the gameObject. Fade/Color act on the Graphic here.
    /// </summary>
    public class DOTweenAnimation : ABSAnimationComponent
    {
        public DOTweenAnimationType animationType = DOTweenAnimationType.Move;
        public float delay;
        public float duration = 1f;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public bool autoPlay = true;
        public bool autoKill = true;
        public bool isRelative;
        public bool isFrom;
        public Vector3 endValueV3;
        public float endValueFloat;
        public Color endValueColor = new Color(1f, 1f, 1f, 1f);

        bool created;

        void Start() { Create(); }

        void Create()
        {
            if (created) return;
            created = true;
            Transform tr = transform;
            Graphic g = GetComponent<Graphic>();
            Tween t = null;
            switch (animationType)
            {
                case DOTweenAnimationType.Move:
                    RectTransform rt = tr as RectTransform;
                    if (rt != null) t = V(() => rt.anchoredPosition, v => rt.anchoredPosition = v, v => rt.DOAnchorPos(v, duration));
                    else t = V(() => tr.position, v => tr.position = v, v => tr.DOMove(v, duration));
                    break;
                case DOTweenAnimationType.LocalMove:
                    t = V(() => tr.localPosition, v => tr.localPosition = v, v => ShortcutExtensions.V3(tr, duration, () => tr.localPosition, p => tr.localPosition = p, v));
                    break;
                case DOTweenAnimationType.Scale:
                    t = V(() => tr.localScale, v => tr.localScale = v, v => tr.DOScale(v, duration));
                    break;
                case DOTweenAnimationType.Rotate:
                    t = tr.DORotate(endValueV3, duration, isRelative ? RotateMode.LocalAxisAdd : RotateMode.Fast);
                    break;
                case DOTweenAnimationType.Fade:
                    if (g == null) break;
                    float a0 = g.color.a, a1 = isRelative ? a0 + endValueFloat : endValueFloat;
                    if (isFrom) { Color c = g.color; c.a = a1; g.color = c; a1 = a0; }
                    t = g.DOFade(a1, duration);
                    break;
                case DOTweenAnimationType.Color:
                    if (g == null) break;
                    Color c0 = g.color, c1 = endValueColor;
                    if (isFrom) { g.color = c1; c1 = c0; }
                    t = g.DOColor(c1, duration);
                    break;
            }
            if (t == null) return;
            t.target = gameObject;
            t.SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType);
            t.autoKill = autoKill;
            if (!autoPlay) t.Pause();
            tween = t;
        }

        Tween V(Func<Vector3> get, Action<Vector3> set, Func<Vector3, Tween> make)
        {
            Vector3 cur = get(), end = isRelative ? cur + endValueV3 : endValueV3;
            if (!isFrom) return make(end);
            set(end);
            return make(cur);
        }

        public void DOPlay() { Create(); if (tween != null) tween.Play(); }
        public void DOPause() { if (tween != null) tween.Pause(); }
        public void DOPlayForward() { Create(); if (tween != null) tween.PlayForward(); }
        /// <summary>Plays back to the start; reaching it fires the tween's OnComplete (see Tween.Update).</summary>
        public void DOPlayBackwards() { Create(); if (tween != null) tween.PlayBackwards(); }
    }

    /// <summary>
    /// Moves its object at constant speed along straight lines through wps (world points, or offsets from
    /// the start position if relative), from Start when autoPlay; target is the gameObject.
    /// </summary>
    public class DOTweenPath : ABSAnimationComponent
    {
        public float delay;
        public float duration = 1f;
        public Ease easeType = Ease.Linear;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public bool autoPlay = true;
        public bool autoKill = true;
        public bool relative;
        public List<Vector3> wps = new List<Vector3>();

        void Start()
        {
            Transform tr = transform;
            tween = ShortcutExtensions.Make<Vector3, Vector3[], Plugins.Options.VectorOptions>(gameObject, duration, () =>
            {
                var pts = new List<Vector3> { tr.position };
                foreach (Vector3 w in wps) pts.Add(relative ? pts[0] + w : w);
                float total = 0f;
                for (int i = 1; i < pts.Count; i++) total += (pts[i] - pts[i - 1]).magnitude;
                return k =>
                {
                    float d = total * k;
                    for (int i = 1; i < pts.Count; i++)
                    {
                        float len = (pts[i] - pts[i - 1]).magnitude;
                        if (d <= len || i == pts.Count - 1) { tr.position = pts[i - 1] + (pts[i] - pts[i - 1]) * (len > 0 ? Math.Min(d / len, 1f) : 1f); return; }
                        d -= len;
                    }
                };
            }).SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType);
            tween.autoKill = autoKill;
            if (!autoPlay) tween.Pause();
        }

        public void DOKill() { if (tween != null) tween.Kill(); }
    }
}
