/*
 * Keeps the player's money as an ObscuredInt in one of two balances: a saved profile balance and a
 * per-level local balance. The money property picks between them on each access from GameLogic's
 * localMoney flag, and AddMoney, TakeMoney and the profile-switch handler all go through it.
 * OnInitLevel reloads the saved balance and zeroes the local one. OnStartLevel copies the level's
 * flag and zeroes the local balance again, and Commit writes the saved balance back to the
 * profile. SpawnRandomCash rolls against a table of chances and spawns cash prefabs at a caller's
 * position.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour, IGameManager, ILevelManager
{
    [SerializeField]
    ObscuredInt _money;
    /// <summary>
    /// Used in place of _money while GameLogic's localMoney flag is set; each level's init and
    /// start set it back to 0.
    /// </summary>
    ObscuredInt localMoney = 0;

    /// <summary>
    /// The balance is chosen at the moment of each read or write, so changing the flag mid-level
    /// changes which balance AddMoney and TakeMoney affect.
    /// </summary>
    public ObscuredInt money
    {
        get
        {
            if (Singleton<GameLogic>.Instance.localMoney)
                return localMoney;
            else
                return _money;
        }
        // Whichever branch runs, the stored value is clamped to at least 0, so taking 30 from a
        // balance of 20 leaves 0, not -10.
        set
        {
            if (value > _money)
            {
                if (Singleton<GameLogic>.Instance.localMoney)
                    localMoney = Mathf.Max(0, value);
                else
                    _money = Mathf.Max(0, value);
            }
            else
            {
                if (Singleton<GameLogic>.Instance.localMoney)
                    localMoney = Mathf.Max(0, value);
                else
                    _money = Mathf.Max(0, value);
            }
        }
    }

    public float hitCashChance;

    public void AddMoney(ObscuredInt amount)
    {
        // Goes through the property, so the amount lands in whichever balance is active and the
        // sum is clamped at 0.
        money += amount;
    }

    public void TakeMoney(ObscuredInt amount)
    {
        // Takes the amount away; callers pass the positive price.
        money -= amount;
    }

    public void OnInitGame()
    {
        Singleton<GameLogic>.Instance.profileManager.profileSwitchedEvent += () =>
        {
            // Assigns through the property, so if the local flag is set when the profile switches,
            // the profile's value is written into the local balance.
            money = Singleton<GameLogic>.Instance.profileManager.GetInteger(TokenTypes.Money);
        };
    }

    /// <summary>
    /// A caller that is null or not a MonoBehaviour spawns nothing. The code reads chances[0] to
    /// chances[4] and arr[0] to arr[5], so it needs at least five chances and six prefabs. One roll
    /// in 0 to 100 is checked from chances[4] down, and a roll at or below chances[0] spawns
    /// nothing. For example, with chances {50, 70, 85, 95, 99}, a roll of 97 passes 95 but not 99
    /// and takes the chances[3] branch.
    /// </summary>
    public void SpawnRandomCash(object caller)
    {
        MonoBehaviour monoBehaviour = caller as MonoBehaviour;
        if (monoBehaviour == null)
            return;

        //check type and random with chance
        Transform pos = monoBehaviour.transform;
        GameObject[] arr = Singleton<GameLogic>.Instance.GlobalDescriptor.cashPrefabs;
        float[] chances = Singleton<GameLogic>.Instance.GlobalDescriptor.spawnCashChances;
        float rndVal = Random.Range(0.0f, 100.0f);

        Vector3 position = pos.position;
        // Every spawn gets a fixed z of -50, whatever the caller's depth.
        position.z = -50;
        
        // Highest tier: a 50/50 roll spawns three prefabs, either arr[4], arr[1] and arr[3] or
        // arr[5], arr[0] and arr[2].
        if (rndVal > chances[4])
        {
            float rndVal1 = Random.Range(0.0f, 100.0f);
            if (rndVal1 > 50.0f)
            {
                Instantiate(arr[4], position, Quaternion.identity);
                Instantiate(arr[1], position, Quaternion.identity);
                Instantiate(arr[3], position, Quaternion.identity);
            }
            else
            {
                Instantiate(arr[5], position, Quaternion.identity);
                Instantiate(arr[0], position, Quaternion.identity);
                Instantiate(arr[2], position, Quaternion.identity);
            }
        }
        else if (rndVal > chances[3])
        {
            // Two prefabs: arr[4] or arr[5] on one 50/50 roll, then a second 50/50 roll picks its
            // partner.
            float rndVal1 = Random.Range(0.0f, 100.0f);
            if (rndVal1 > 50.0f)
            {
                Instantiate(arr[4], position, Quaternion.identity);
                float rndVal2 = Random.Range(0.0f, 100.0f);
                if (rndVal2 > 50.0f)
                    Instantiate(arr[1], position, Quaternion.identity);
                else
                    Instantiate(arr[3], position, Quaternion.identity);
            }
            else
            {
                Instantiate(arr[5], position, Quaternion.identity);
                float rndVal2 = Random.Range(0.0f, 100.0f);
                if (rndVal2 > 50.0f)
                    Instantiate(arr[0], position, Quaternion.identity);
                else
                    Instantiate(arr[2], position, Quaternion.identity);
            }
        }
        else if (rndVal > chances[2])
        {
            // A single prefab, arr[4] or arr[5], chosen 50/50.
            float rndVal1 = Random.Range(0.0f, 100.0f);
            if (rndVal1 > 50.0f)
                Instantiate(arr[4], position, Quaternion.identity);
            else
                Instantiate(arr[5], position, Quaternion.identity);
        }
        else if (rndVal > chances[1])
        {
            // A pair chosen 50/50: arr[0] with arr[3], or arr[1] with arr[2].
            float rndVal1 = Random.Range(0.0f, 100.0f);
            if (rndVal1 > 50.0f)
            {
                Instantiate(arr[0], position, Quaternion.identity);
                Instantiate(arr[3], position, Quaternion.identity);
            }
            else
            {
                Instantiate(arr[1], position, Quaternion.identity);
                Instantiate(arr[2], position, Quaternion.identity);
            }
        }
        else if (rndVal > chances[0])
        {
            float rndVal1 = Random.Range(0.0f, 100.0f);
            // The second roll splits into quarters, so a roll of 60 is above 50 but not 75 and
            // spawns arr[2].
            if (rndVal1 > 75.0f)
                Instantiate(arr[3], position, Quaternion.identity);
            else if (rndVal1 > 50.0f)
                Instantiate(arr[2], position, Quaternion.identity);
            else if (rndVal1 > 25.0f)
                Instantiate(arr[1], position, Quaternion.identity);
            else
                Instantiate(arr[0], position, Quaternion.identity);
        }
    }

    public void OnInitLevel(int levelIndex)
    {
        localMoney = 0;
        // Writes _money directly from the profile, bypassing the property and its clamp.
        _money = Singleton<GameLogic>.Instance.profileManager.GetInteger(TokenTypes.Money);
    }

    public void OnStartLevel()
    {
        // The level descriptor decides which balance the money property uses for this level.
        Singleton<GameLogic>.Instance.localMoney = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.localMoney;
        localMoney = 0;
    }

    public void Commit()
    {
        // Only the saved balance is written; the local balance is not stored by this call.
        Singleton<GameLogic>.Instance.profileManager.SetInteger(TokenTypes.Money, _money);
    }
}
