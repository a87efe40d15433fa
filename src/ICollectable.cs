/*
 * Declares a settable 2D Destination and an IncreaseResource method.
 */
using UnityEngine;

public interface ICollectable
{
	Vector2 Destination { get; set; }
	void IncreaseResource();
}
