using UnityEngine;

/// <summary>
/// Marks a waves object made for a level's first play: it is used only while the current level
/// has not been completed.
/// </summary>
public class ForFirstPlay : MonoBehaviour
{
    public bool Persists
    {
        get
        {
            LevelIDs level = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.levelID;
            return !(bool)Singleton<GameLogic>.Instance.profileManager.GetLevelBool(level, LevelInfoTokens.Completed);
        }
    }
}
