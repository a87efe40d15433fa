/*
 * Declares the GameObject exposed as the selection target.
 */
using UnityEngine;

internal interface ISelectable
{
	GameObject SelectionTarget { get; }
}
