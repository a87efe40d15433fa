/*
 * Serializable pair of Hurt and Hurt_O object arrays plus a torso flag.
 */
using UnityEngine;

[System.Serializable]
public struct Wound
{
	public GameObject[] Hurt;
	public GameObject[] Hurt_O;
	public bool isTorso;
}
