/*
 * Declares a read-only name, description and sprite for an object.
 */
using UnityEngine;

internal interface IDescriptor
{
	string Name { get; }
	string Description { get; }
	Sprite Image { get; }
}
