/*
 * On Awake, sets every listed unlock token to true for levelID in the profile, then destroys its
 * own GameObject.
 */
using UnityEngine;
public class UnlockLevel : MonoBehaviour
{
    public LevelIDs levelID;
    public LevelInfoTokens[] unlockTokens;
	void Awake()
	{
        ProfileManager profile = Singleton<GameLogic>.Instance.profileManager;
        foreach (var item in unlockTokens)
        {
            profile.SetLevelBool(levelID, item, true);
        }
        Destroy(gameObject);
	}
}
