/*
 * Fires the animator's Start trigger once a profile exists. This happens right away if profiles
 * are already present, or else on the first profile switch that leaves one.
 */
using UnityEngine;

public class StartBackgroundAnim : MonoBehaviour
{
    private Animator animator;
    private bool started;

    private void Start()
    {
        started = false;

        animator = GetComponent<Animator>();
        if(Singleton<GameLogic>.Instance.profileManager.GetNumProfiles() > 0)
        {
            animator.SetTrigger("Start");
            started = true;
        }
        else
        {
            Singleton<GameLogic>.Instance.profileManager.profileSwitchedEvent += OnProfileSwitched;
        }
    }

    private void OnProfileSwitched()
    {
        // started stops the trigger from firing again, since the handler is never removed.
        if(!started && Singleton<GameLogic>.Instance.profileManager.GetNumProfiles() > 0)
        {
            animator.SetTrigger("Start");
            started = true;
        }
    }
}
