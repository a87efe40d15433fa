/*
 * Serializable record for one achievement: profile flag, text keys, threshold, sprites and check
 * token.
 */
using System;
using UnityEngine;

[Serializable]
public class Achievement
{
	public string achievementID;
	public TokenTypes profileToken;
    public string nameToken;
	public string descToken;
	public int amount;
    public Sprite imgNo;
    public Sprite imgYes;

    public TokenTypes checkToken;
}
