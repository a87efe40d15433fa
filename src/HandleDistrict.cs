using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// District of a map node: names the node's level and, when that level was completed since the
/// map last showed it, unlocks it after the map's common animation time: CompletedAnimated is
/// saved and unlockEvent lets the node play its stars.
/// </summary>
public class HandleDistrict : MonoBehaviour
{
    public LevelIDs levelID;

    public event Action unlockEvent;

    void Start()
    {
        ProfileManager pm = Singleton<GameLogic>.Instance.profileManager;
        if ((bool)pm.GetLevelBool(levelID, LevelInfoTokens.Completed) && !(bool)pm.GetLevelBool(levelID, LevelInfoTokens.CompletedAnimated))
        {
            // Raised later, not here, so the node has subscribed in its own Start by then.
            Sequence s = DOTween.Sequence();
            s.AppendInterval(Singleton<GameLogic>.Instance.GlobalDescriptor.mapAnimationTimes.common);
            s.AppendCallback(Unlock);
        }
    }

    void Unlock()
    {
        Singleton<GameLogic>.Instance.profileManager.SetLevelBool(levelID, LevelInfoTokens.CompletedAnimated, true);
        if (unlockEvent != null)
            unlockEvent();
    }
}
