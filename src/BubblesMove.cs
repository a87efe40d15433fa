/*
 * Moves a UI element up by speed each frame, wrapping its local y.
 */
using UnityEngine;

public class BubblesMove : MonoBehaviour 
{
	public float speed;

	private RectTransform rect;

	private void Start()
	{
		rect = GetComponent<RectTransform>();
	}

	private void Update()
	{
		Vector3 position = rect.localPosition;
		// Keeps y within -32 to 64; y 60, speed 5: 97 % 96 - 32 = -31.
		position.y = (position.y + speed + 32f) % 96f - 32f;
		rect.localPosition = position;
	}
}
