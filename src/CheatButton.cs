/*
 * Marks every level from A01 through B15 as available, played and completed with three stars, and
 * sets all the related animation flags. It then spawns the cheat prefabs and reloads the current
 * scene.
 */
using UnityEngine;

public class CheatButton : MonoBehaviour
{


    public GameObject[] cheatPrefabs;

    public void Cheat()
    {
        var pm = Singleton<GameLogic>.Instance.profileManager;

        // Walks the LevelIDs integer range from A01 to B15 inclusive, so every enum value between
        // those two is written.
        for (int i = (int)LevelIDs.A01; i <= (int)LevelIDs.B15; i++)
        {
            pm.SetLevelBool((LevelIDs)i, LevelInfoTokens.Available, true);
            pm.SetLevelBool((LevelIDs)i, LevelInfoTokens.AvailableAnimated, true);
            pm.SetLevelBool((LevelIDs)i, LevelInfoTokens.Completed, true);
            pm.SetLevelBool((LevelIDs)i, LevelInfoTokens.CompletedAnimated, true);
            pm.SetLevelBool((LevelIDs)i, LevelInfoTokens.Played, true);
            pm.SetLevelBool((LevelIDs)i, LevelInfoTokens.Star1Animated, true);
            pm.SetLevelBool((LevelIDs)i, LevelInfoTokens.Star2Animated, true);
            pm.SetLevelBool((LevelIDs)i, LevelInfoTokens.Star3Animated, true);
            pm.SetLevelInteger((LevelIDs)i, LevelInfoTokens.Stars, 3);
        }

        foreach (GameObject go in cheatPrefabs)
        {
            Instantiate(go);
        }

        Application.LoadLevel(Application.loadedLevel);
    }

}
