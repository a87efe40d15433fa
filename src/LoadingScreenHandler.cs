/*
 * Fades every MaskableGraphic under this overlay together over one second. FadeIn forces each
 * alpha to 0 and tweens it to 1; FadeOut forces 1, tweens to 0, and then destroys the overlay.
 * Both return the sequence so callers can append callbacks.
 */
using UnityEngine;
using UnityEngine.UI;


using DG.Tweening;

public class LoadingScreenHandler : MonoBehaviour
{
    public Sequence FadeOut()
    {
        Sequence s = DOTween.Sequence();

        MaskableGraphic[] components = GetComponentsInChildren<MaskableGraphic>();
        foreach (MaskableGraphic c in components)
        {
            Color cColor = c.color;
            cColor.a = 1f;
            c.color = cColor;
            // Join starts every fade at the same time, so all graphics fade in parallel rather
            // than one after another.
            s.Join(c.DOFade(0f, 1f));
        }

        // The destroy is appended first, so a callback a caller appends later runs after the
        // overlay is already gone.
        return s.AppendCallback(
            () => { Destroy(gameObject); }
            );
    }

    public Sequence FadeIn()
    {
        Sequence s = DOTween.Sequence();
        MaskableGraphic[] components = GetComponentsInChildren<MaskableGraphic>();
        foreach (MaskableGraphic c in components)
        {
            Color cColor = c.color;
            cColor.a = 0f;
            c.color = cColor;
            s.Join(c.DOFade(1f, 1f));
        }
        return s;
    }
}
