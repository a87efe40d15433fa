// Stand-in for DOTween's tween types (DG.Tweening: Tween, Tweener, TweenerCore, Sequence); library not available here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, InQuad, OutQuad, InCubic, OutCubic }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd }

    /// <summary>
    /// Global tween list, stepped once a frame by StandIn.Engine.StepTweens. A tween created during a
    /// frame is first stepped in the next frame (one made between frames, in the next one), so a tween
    /// made at Time.time T is finished in the first frame whose Time.time reaches T + delay + duration * loops.
    /// </summary>
    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T t) where T : Tween { t.born = Time.frameCount; active.Add(t); return t; }

        internal static void Step(float dt)
        {
            foreach (Tween t in active.ToArray())
                if (!t.killed && t.born < Time.frameCount) t.Update(dt);
        }

        internal static void Clear() { foreach (Tween t in active) t.killed = true; active.Clear(); }

        internal static int ByTarget(object target, Action<Tween> op)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
                if (!t.killed && t.target != null && ReferenceEquals(t.target, target)) { op(t); n++; }
            return n;
        }

        internal static float Eval(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                default: return -t * (t - 2); // OutQuad, the library's default
            }
        }
    }

    /// <summary>
    /// Common timeline: optional delay, then `loops` loops of `duration` (loops -1 = endless). Positions
    /// are moved with Goto, which fires OnStepComplete at each loop end and OnComplete at the end.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float delay, duration, elapsed, pos;
        internal int born;
        internal int loops = 1, stepsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool playing = true, killed, done, backwards, started, autoKill = true;
        internal Sequence parent;
        internal TweenCallback onComplete, onStepComplete;

        internal Tween Root { get { Tween r = this; while (r.parent != null) r = r.parent; return r; } }
        internal bool Dead { get { return killed || parent != null && parent.Dead; } }
        internal float Span { get { return delay + (loops < 0 ? duration : duration * loops); } }
        int Loops { get { return loops < 0 && duration <= 0 ? 1 : loops; } }

        internal abstract void Startup();
        internal abstract void Move(float f, bool silent); // f: 0..1 within the current loop, yoyo applied
        internal virtual void Rewind() { }

        internal void Update(float dt)
        {
            if (!playing || parent != null) return;
            if (!backwards)
            {
                GotoLocal(elapsed + dt, false);
                if (done && !killed) { playing = false; if (autoKill) KillNow(); }
            }
            else
            {
                bool moved = elapsed > 0;
                GotoLocal(Math.Max(0f, elapsed - dt), false);
                // Reaching the start while playing backwards counts as completion here.
                if (elapsed <= 0 && !killed) { playing = false; if (moved) Fire(onComplete); }
            }
        }

        internal void GotoLocal(float t, bool silent)
        {
            elapsed = t;
            float inner = t - delay;
            if (inner < 0) { if (started && pos > 0) Goto(0, silent); return; }
            Goto(inner, silent);
        }

        internal void Goto(float np, bool silent)
        {
            if (Dead) return;
            int L = Loops;
            float full = L < 0 ? float.PositiveInfinity : duration * L;
            if (np < 0) np = 0;
            if (np > full - 1e-4f) np = full;
            if (!started) { started = true; Startup(); if (Dead) return; }
            if (np >= pos)
            {
                int target = duration > 0 ? (int)((np + 1e-4f) / duration) : L;
                if (L >= 0 && target > L) target = L;
                while (stepsDone < target)
                {
                    Move(Mirror(stepsDone, 1f), silent); if (Dead) return;
                    stepsDone++; pos = stepsDone * duration;
                    if (!silent) Fire(onStepComplete); if (Dead) return;
                    if (loopType == LoopType.Restart && (L < 0 || stepsDone < L)) { Rewind(); if (Dead) return; }
                }
                pos = np;
                if (L >= 0 && stepsDone >= L) { if (!done) { done = true; if (!silent) Fire(onComplete); } return; }
                Move(Mirror(stepsDone, (np - stepsDone * duration) / duration), silent);
            }
            else
            {
                done = false;
                int loop = duration > 0 ? (int)(np / duration) : 0;
                if (L >= 0 && loop >= L) loop = L - 1;
                stepsDone = loop; pos = np;
                Move(Mirror(loop, duration > 0 ? (np - loop * duration) / duration : 0f), silent);
            }
        }

        float Mirror(int loop, float f)
        {
            f = f < 0 ? 0 : f > 1 ? 1 : f;
            return loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f;
        }

        internal void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            // A callback bound to a destroyed object stops the whole tween quietly, unless the tween's own
            // target still lives (the library calls it then, as a power-up that moves a tower and is gone).
            UnityEngine.Object o = cb.Target as UnityEngine.Object, t = Root.target as UnityEngine.Object;
            if (cb.Target is UnityEngine.Object && o == null && t == null) { Root.KillNow(); return; }
            // As the library's safe mode: an exception in a callback is reported (StandIn.Engine.Errors), the tween goes on;
            // one bound through its closure ("<>4__this") to a destroyed object fails there and stops the tween quietly.
            try { cb(); }
            catch (Exception) when (cb.Target?.GetType().GetField("<>4__this")?.GetValue(cb.Target) is UnityEngine.Object owner
                && owner == null && t == null) { Root.KillNow(); }
            catch (Exception e) { StandIn.Engine.Report(e); }
        }

        internal bool TargetGone()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            if ((target != null && !(target is UnityEngine.Object)) || o != null) return false;
            // A missing or destroyed target stops it quietly (the library's safe mode); a nested tween
            // stops alone and its sequence goes on.
            if (parent == null) KillNow(); else killed = true;
            return true;
        }

        internal void KillNow() { killed = true; playing = false; DOTween.active.Remove(this); }

        internal void CompleteNow()
        {
            if (killed || parent != null || loops < 0) return;
            bool was = done;
            GotoLocal(Span, true);
            if (!was && !Dead) { done = true; Fire(onComplete); }
            if (!killed) { playing = false; if (autoKill) KillNow(); }
        }
    }

    /// <summary>Tween of one value; the start value is read when the tween first runs (after its delay).</summary>
    public class Tweener : Tween
    {
        internal Func<Action<float>> setup;
        Action<float> apply;

        internal override void Startup() { if (!TargetGone()) apply = setup(); }

        internal override void Move(float f, bool silent)
        {
            if (apply == null || TargetGone()) return;
            apply(DOTween.Eval(ease, f));
        }
    }

    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct { }

    /// <summary>
    /// Timeline of nested tweens and callbacks. Items run in insertion order within a step, so a callback
    /// appended after a tween fires after that tween's OnComplete. Restart loops rewind the nested tweens.
    /// </summary>
    public sealed class Sequence : Tween
    {
        sealed class Item { public float start; public Tween tween; public TweenCallback cb; public bool fired; }
        readonly List<Item> items = new List<Item>();
        float lastStart, local;

        internal Sequence() { ease = Ease.Linear; }

        internal Sequence Add(float at, Tween t, TweenCallback cb)
        {
            if (killed || started) return this;
            if (t != null)
            {
                if (t.parent != null || t.killed || t == this) return this;
                DOTween.active.Remove(t);
                t.parent = this;
                lastStart = at;
            }
            items.Add(new Item { start = at, tween = t, cb = cb });
            duration = Math.Max(duration, at + (t != null ? t.Span : 0f));
            return this;
        }

        internal Sequence Interval(float d) { if (!killed && !started) duration += d; return this; }
        internal float LastStart { get { return lastStart; } }

        internal override void Startup() { }

        internal override void Move(float f, bool silent)
        {
            float nl = f * duration;
            if (nl >= local)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    Item it = items[i];
                    if (nl + 1e-4f < it.start) continue;
                    if (it.tween == null) { if (!it.fired) { it.fired = true; if (!silent) Fire(it.cb); } }
                    else it.tween.GotoLocal(Math.Max(0f, Math.Min(nl - it.start, it.tween.Span)), silent);
                    if (Dead) return;
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    Item it = items[i];
                    if (it.tween == null) { if (nl < it.start || nl <= 0) it.fired = false; }
                    else if (it.tween.started) it.tween.GotoLocal(Math.Max(0f, Math.Min(nl - it.start, it.tween.Span)), true);
                }
            }
            local = nl;
        }

        internal override void Rewind() { local = Math.Max(local, 1e-6f); Move(0f, true); }
    }
}
