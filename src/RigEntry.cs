/*
 * Serializable entry pairing an attachment object, a health threshold and an offset.
 */
using UnityEngine;

[System.Serializable]
public struct RigEntry
{
	public GameObject Attachment;
	public int HealthTreshold;
	public Vector3 Offset;
}
