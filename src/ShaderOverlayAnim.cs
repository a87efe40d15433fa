/*
 * Animates shader overlay colours on this object's child renderers. Hits reported by the Health
 * hitEvent pulse _OverlayColor2, only on renderers that have it. Temperature and infestation
 * effects pulse _OverlayColor1 on every child renderer. Each channel keeps its own tween list, and
 * a new effect kills that channel's previous tweens before starting. LockOverlay completes the
 * running tweens and blocks new hit pulses, but not temperature effects.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ShaderOverlayAnim : MonoBehaviour {
    public Color HitOverlayColor;
    public float hitDuration;

    public Color HotOverlayColor;

    public Color CoolOverlayColor;

    public Color InfestOverlayColor;
    public float infestDuration;

    private bool locked;
    private List<Tweener> temp_tweeners = new List<Tweener>();
    private List<Tweener> hit_tweeners = new List<Tweener>();

    void Start () {
        Health health = GetComponent<Health>();
        health.hitEvent += OnHit;
    }

    public void OnHit(object caller) {
        if (locked)
            return;

        // Kill(false) stops the old pulse without jumping it to its end value.
        foreach (Tweener t in hit_tweeners)
            t.Kill(false);

        hit_tweeners.Clear();

        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            if(r.material.HasProperty("_OverlayColor2"))
            {
                Color c = HitOverlayColor;
                c.a = 0f;
                r.material.SetColor("_OverlayColor2", c);
                // Fades from transparent up to the hit colour and back, as two Yoyo loops of
                // hitDuration each.
                var t = r.material.DOColor(HitOverlayColor, "_OverlayColor2", hitDuration).SetLoops(2, LoopType.Yoyo);
                hit_tweeners.Add(t);
            }
        }
    }
    private void OnTemp(Color overlayColor, float duration, int loopCount = 2)
    { 
        foreach (Tweener t in temp_tweeners)
            t.Kill(false);

        temp_tweeners.Clear();

        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            Color c = overlayColor;
            c.a = 0f;
            r.material.SetColor("_OverlayColor1", c);
            var t = r.material.DOColor(overlayColor, "_OverlayColor1", duration).SetLoops(loopCount, LoopType.Yoyo);
            temp_tweeners.Add(t);
        }
    }

    public void OnHot(float hotDuration) {
        OnTemp(HotOverlayColor, hotDuration);
    }
    public void OnCool(float coolDuration) {
        OnTemp(CoolOverlayColor, coolDuration);
    }
    public void OnInfest() {
        // A loop count of -1 makes the infest pulse repeat until a later temperature effect kills
        // it.
        OnTemp(InfestOverlayColor, infestDuration, -1);
    }

    public void LockOverlay(bool _lock)
    {
        if (_lock)
        {
            locked = true;
            foreach (Tweener t in temp_tweeners)
                t.Complete();

            foreach (Tweener t in hit_tweeners)
                t.Complete();
        }
        else
        {
            locked = false;
        }
    }
}
