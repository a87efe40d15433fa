/*
 * Declares Engage, taking a target object and position, returning a bool.
 */
using UnityEngine;

internal interface IEngageable
{
	bool Engage(GameObject goTarget, Vector3 targetPosition);
}
