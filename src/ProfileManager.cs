using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player profiles and each one's progress, kept in PlayerPrefs: "Profiles" lists the tokens,
/// "CurrentProfile" the current index; a profile's values sit under "token/key".
/// </summary>
public class ProfileManager
{
    public delegate void ProfileEventHandler();
    public event ProfileEventHandler profileSwitchedEvent;
    public event ProfileEventHandler profileRenamedEvent;
    public event ProfileEventHandler profileDeletedEvent;

    const string profilesKey = "Profiles";
    const string currentKey = "CurrentProfile";
    const string lastIdKey = "LastProfileId";

    List<string> GetTokens()
    {
        string s = PlayerPrefs.GetString(profilesKey);
        return string.IsNullOrEmpty(s) ? new List<string>() : new List<string>(s.Split(','));
    }

    void SetTokens(List<string> tokens)
    {
        PlayerPrefs.SetString(profilesKey, string.Join(",", tokens));
    }

    /// <summary>
    /// The current profile's key for a value, or null while there is no profile (reads give the
    /// default, writes are dropped).
    /// </summary>
    string Key(string key)
    {
        string token = GetProfileToken(GetCurrentProfileIndex());
        return token == null ? null : token + "/" + key;
    }

    public ObscuredBool GetBool(TokenTypes token)
    {
        return GetBool(token.ToString());
    }

    public ObscuredBool GetBool(string key)
    {
        return GetInteger(key) != 0;
    }

    public void SetBool(string key, bool value)
    {
        SetInteger(key, value ? 1 : 0);
    }

    public int GetInteger(TokenTypes token)
    {
        return GetInteger(token.ToString());
    }

    public int GetInteger(string key)
    {
        string k = Key(key);
        return k == null ? 0 : PlayerPrefs.GetInt(k);
    }

    public void SetInteger(TokenTypes token, int value)
    {
        SetInteger(token.ToString(), value);
    }

    public void SetInteger(string key, int value)
    {
        string k = Key(key);
        if (k != null)
            PlayerPrefs.SetInt(k, value);
    }

    public ObscuredBool GetLevelBool(LevelIDs level, LevelInfoTokens info)
    {
        return GetBool(level + "_" + info);
    }

    public void SetLevelBool(LevelIDs level, LevelInfoTokens info, bool value)
    {
        SetBool(level + "_" + info, value);
    }

    public ObscuredInt GetLevelInteger(LevelIDs level, LevelInfoTokens info)
    {
        return GetInteger(level + "_" + info);
    }

    public void SetLevelInteger(LevelIDs level, LevelInfoTokens info, ObscuredInt value)
    {
        SetInteger(level + "_" + info, value);
    }

    public ObscuredInt GetNumProfiles()
    {
        return GetTokens().Count;
    }

    public ObscuredInt GetCurrentProfileIndex()
    {
        return PlayerPrefs.GetInt(currentKey);
    }

    /// <summary>
    /// Empty for an index with no profile.
    /// </summary>
    public ObscuredString GetProfileName(ObscuredInt index)
    {
        string token = GetProfileToken(index);
        return token == null ? "" : PlayerPrefs.GetString(token + ".Name");
    }

    public ObscuredString GetProfileToken(ObscuredInt index)
    {
        List<string> tokens = GetTokens();
        return index >= 0 && index < tokens.Count ? tokens[index] : null;
    }

    public ObscuredInt GetProfilePositionIndex(ObscuredString token)
    {
        return PlayerPrefs.GetInt(token + ".Position");
    }

    /// <summary>
    /// Index of the profile in the given slot position, -1 when the slot is free.
    /// </summary>
    public int FindProfile(int position)
    {
        List<string> tokens = GetTokens();
        for (int i = 0; i < tokens.Count; ++i)
        {
            if (GetProfilePositionIndex(tokens[i]) == position)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Names the profile in the slot, creating it (empty, not current) when the slot is free. Both
    /// change a slot's label, so both raise profileRenamedEvent; renaming the current profile raises
    /// profileSwitchedEvent too.
    /// </summary>
    public void SaveProfile(int position, string name)
    {
        string token = GetProfileToken(FindProfile(position));
        // Renaming the current profile changes the name the title shows.
        bool current = token != null && (string)GetProfileToken(GetCurrentProfileIndex()) == token;
        if (token == null)
        {
            int id = PlayerPrefs.GetInt(lastIdKey) + 1;
            PlayerPrefs.SetInt(lastIdKey, id);
            token = "Profile" + id;
            PlayerPrefs.SetInt(token + ".Position", position);
            List<string> tokens = GetTokens();
            tokens.Add(token);
            SetTokens(tokens);
        }
        PlayerPrefs.SetString(token + ".Name", name);

        if (profileRenamedEvent != null)
            profileRenamedEvent();
        if (current && profileSwitchedEvent != null)
            profileSwitchedEvent();
    }

    public void SwitchProfile(int index)
    {
        PlayerPrefs.SetInt(currentKey, index);

        if (profileSwitchedEvent != null)
            profileSwitchedEvent();
    }

    /// <summary>
    /// Gives the current profile what a new player has: level A01 open. A01 has no previous level
    /// to chain its cup reveal on the map (MapLevelButton), so it counts as already revealed. Towers,
    /// powers and upgrades come later from level prizes.
    /// </summary>
    public void InitializeNewProfile()
    {
        SetLevelBool(LevelIDs.A01, LevelInfoTokens.Available, true);
        SetLevelBool(LevelIDs.A01, LevelInfoTokens.AvailableAnimated, true);
    }

    /// <summary>
    /// Removes the profile in the slot; the other profiles keep their slots. Deleting the current
    /// profile makes the first remaining one current.
    /// </summary>
    public void DeleteProfile(int position)
    {
        int index = FindProfile(position);
        if (index < 0)
            return;

        List<string> tokens = GetTokens();
        tokens.RemoveAt(index);
        SetTokens(tokens);

        int current = GetCurrentProfileIndex();
        if (index < current)
            PlayerPrefs.SetInt(currentKey, current - 1);

        if (profileDeletedEvent != null)
            profileDeletedEvent();

        if (index == current)
            SwitchProfile(0);
    }
}
