/*
 * Pauses and resumes all animation under its GameObject with a counter, so nested pauses need as
 * many resumes. The first Pause sets every child Animator and Animation state to speed 0, pauses
 * DOTweenAnimation components and pauses tweens on this transform. The matching last Resume sets
 * speeds to 1, whatever they were before, and plays the tweens.
 */
using UnityEngine;
using DG.Tweening;

public class Pausable : MonoBehaviour, IPausable
{
    protected bool paused;
    int pauseStack = 0;

    public bool Paused
    {
        get
        {
            return paused;
        }
    }

    public virtual void Pause()
    {
        // Post-increment: only the call that raises the count from 0 to 1 does the work; later
        // calls just count.
        if (pauseStack++ > 0)
            return;

        paused = true;

        Animator[] animators = GetComponentsInChildren<Animator>();
        foreach (Animator anim in animators)
        {
            anim.speed = 0;
        }

        Animation[] animations = GetComponentsInChildren<Animation>();
        foreach (Animation anim in animations)
        {
            foreach (AnimationState state in anim)
            {
                state.speed = 0;
            }
        }

        DOTweenAnimation[] tweens = GetComponentsInChildren<DOTweenAnimation>();
        foreach (DOTweenAnimation tween in tweens)
        {
            tween.DOPause();
        }

        transform.DOPause();
    }

    public virtual void Resume()
    {
        // Two Pauses and one Resume leave the count at 1, so the object stays paused.
        if (--pauseStack > 0)
            return;

        // A Resume with no Pause drives the count to -1; it is reset to 0 and nothing else
        // changes.
        if (pauseStack < 0)
        {
            pauseStack = 0;
            return;
        }

        paused = false;

        Animator[] animators = GetComponentsInChildren<Animator>();
        foreach (Animator anim in animators)
        {
            anim.speed = 1;
        }

        Animation[] animations = GetComponentsInChildren<Animation>();
        foreach (Animation anim in animations)
        {
            foreach (AnimationState state in anim)
            {
                state.speed = 1;
            }
        }

        DOTweenAnimation[] tweens = GetComponentsInChildren<DOTweenAnimation>();
        foreach (DOTweenAnimation tween in tweens)
        {
            tween.DOPlay();
        }

        transform.DOPlay();
    }
}
