/*
 * At start, stores the token as a profile bool, refreshes achievements only for Enemy_Poet, and
 * destroys its own object.
 */
using UnityEngine;

public class SetBoolToken : MonoBehaviour
{
    public TokenTypes token;
    public bool value;

    private void Start()
    {
        Singleton<GameLogic>.Instance.profileManager.SetBool(token.ToString(), value);

        switch (token)
        {
            case TokenTypes.Enemy_Poet:
                Singleton<GameLogic>.Instance.achievementManager.UpdateAchievements();
                break;
        }

        Destroy(gameObject);
    }
}
