/*
 * Computes a level's star count, one star per condition: no table taken, the balloon flag still
 * false, and no tower destroyed.
 */
using UnityEngine;

public class StarManager : MonoBehaviour, ILevelManager {
    private bool baloonUntouched;

	public void OnInitLevel(int levelIndex) {
        // The flag is cleared at both init and start, so it becomes true only through
        // OnBalloonUntouched during play.
        baloonUntouched = false;
	}

	public void OnStartLevel() {
        baloonUntouched = false;
    }

    public void OnBalloonUntouched()
    {
        baloonUntouched = true;
    }

    public bool TowerDestroyed
    {
        get
        {
            return Singleton<GameLogic>.Instance.towerManager.DestroyedTowers.Count > 0;
        }
    }

    public bool TableTaken
    {
        get
        {
            GameObject[] tables = GameObject.FindGameObjectsWithTag(Tags.Table.ToString());
            foreach (var t in tables)
            {
                // Each object tagged Table must carry a TableTaken component. The first taken
                // table ends the scan.
                if (t.GetComponent<TableTaken>().isTaken)
                    return true;
            }
            return false;
        }
    }

    public bool BalloonUntouched
    {
        get
        {
            return baloonUntouched;
        }
    }

    public int GetNumStars()
    {
        int results = 0;
        // Example: one table taken, the flag false and no towers destroyed gives 2 stars.
        if (!TableTaken)
            results++;
        if (!BalloonUntouched)
            results++;
        if (!TowerDestroyed)
            results++;

        return results;
    }
}
