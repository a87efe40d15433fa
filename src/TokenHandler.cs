/*
 * Maps game enums to TokenTypes by name. Each GetToken joins a prefix to the enum member's name
 * and parses the result as a TokenTypes member, returning None when no such member exists.
 * TokenDatabase keeps one flag per TokenTypes member, indexed by its numeric value.
 */
using UnityEngine;
using System;

public class TokenHandler
{
    public static TokenTypes GetToken(LevelIDs lid)
    {
        TokenTypes tt = TokenTypes.None;

        try
        {
            // For example, LevelIDs.A01 becomes "Level_A01". Enum.Parse throws ArgumentException
            // for a name TokenTypes lacks, and that is turned into None.
            tt = (TokenTypes)Enum.Parse(typeof(TokenTypes), "Level_" + lid.ToString());
        }
        catch (ArgumentException ae)
        {
            return TokenTypes.None;
        }

        return tt;
    }

    public static TokenTypes GetToken(PowerupTypes pt)
    {
        TokenTypes tt = TokenTypes.None;

        try
        {
            tt = (TokenTypes)Enum.Parse(typeof(TokenTypes), "Powerup_" + pt.ToString());
        }
        catch (ArgumentException ae)
        {
            return TokenTypes.None;
        }

        return tt;
    }

    public static TokenTypes GetToken (EnemyTypes et)
    {
        TokenTypes tt = TokenTypes.None;

        try
        {
            tt = (TokenTypes)Enum.Parse(typeof(TokenTypes), "Enemy_" + et.ToString());
        }
        catch (ArgumentException ae)
        {
            return TokenTypes.None;
        }

        return tt;
    }

    public static TokenTypes GetToken(TowerTypes tt)
    {
        TokenTypes tokenType = TokenTypes.None;

        try
        {
            tokenType = (TokenTypes)Enum.Parse(typeof(TokenTypes), "Tower_" + tt.ToString());
        }
        catch (ArgumentException ae)
        {
            return TokenTypes.None;
        }

        return tokenType;
    }

    public static TokenTypes GetSpecialAttackToken(TowerTypes tt)
    {
        TokenTypes tokenType = TokenTypes.None;

        try
        {
            // Special attack tokens add an "_SA" suffix after the tower name, so a tower type T
            // maps to "Tower_T_SA".
            tokenType = (TokenTypes)Enum.Parse(typeof(TokenTypes), "Tower_" + tt.ToString() + "_SA");
        }
        catch (ArgumentException ae)
        {
            return TokenTypes.None;
        }

        return tokenType;
    }
}

[System.Serializable]
public class TokenDatabase
{
    public bool[] boolDatabase;

    public TokenDatabase()
    {
        // The array is sized by the count of member names, so indexing by (int)token stays in
        // range only when the TokenTypes values run from 0 to count minus 1 without gaps.
        boolDatabase = new bool[Enum.GetNames(typeof(TokenTypes)).Length];
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool GetBool(TokenTypes token)
    {
        // The stored bool is converted implicitly to ObscuredBool on return.
        return boolDatabase[(int)token];
    }
}
