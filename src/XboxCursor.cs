/*
 * Moves a UI RectTransform with two joystick axes each frame and keeps it inside the camera view.
 * Update applies the step, then compares the rect's world corners with the view's world bounds
 * from GetBounds. If a corner ends up outside, only the horizontal or vertical part of that step
 * is undone, each checked separately, so the cursor slides along an edge rather than stopping.
 */
using UnityEngine;

using UEn = UnityEngine;
using System.Linq;

public class XboxCursor : MonoBehaviour
{
	public string horizontalAxis, verticalAxis; // Joystick axis

	/// <summary>
	/// Units per frame: the step is not scaled by frame time.
	/// </summary>
	public float horizontalSpeed, verticalSpeed; // Move speed

	RectTransform rt;
	Rect screen;

	void Start()
	{
		rt = GetComponent<RectTransform>();

		float vertExtent = Camera.main.orthographicSize;
		float horizExtent = vertExtent * Screen.width / Screen.height;
	}

	Vector4 GetBounds(Vector3[] corners)
	{
		var minX = float.MaxValue;
		var minY = float.MaxValue;

		var maxX = float.MinValue;
		var maxY = float.MinValue;

		foreach (var corner in corners)
		{
			minX = Mathf.Min(minX, corner.x);
			minY = Mathf.Min(minY, corner.y);

			maxX = Mathf.Max(maxX, corner.x);
			maxY = Mathf.Max(maxY, corner.y);

		}
		return new Vector4(minX, minY, maxX, maxY);
	}

	bool IsOutsideHorz(Vector3[] corners, Vector4 bounds)
	{

		foreach (var corner in corners)
		{
			if (corner.x < bounds.x || corner.x > bounds.z)
			{
				return true;
			}
		}

		return false;
	}

	bool IsOutsideVert(Vector3[] corners, Vector4 bounds)
	{

		foreach (var corner in corners)
		{
			if (corner.y < bounds.y || corner.y > bounds.w)
			{
				return true;
			}
		}

		return false;
	}

	// Update is called once per frame
	void Update()
	{
		float horizontal = Input.GetAxis(horizontalAxis);
		float vertical = Input.GetAxis(verticalAxis);

		Vector2 dir = new Vector2(horizontal * horizontalSpeed, vertical * verticalSpeed);

		rt.anchoredPosition += dir;


		Vector3[] corners = new Vector3[4];
		rt.GetWorldCorners(corners);


		Vector3[] boundCorners = new Vector3[2];
		// Viewport (0,0) and (1,1) at depth 1 give opposite world corners of the view.
		boundCorners[0] = Camera.main.ViewportToWorldPoint(
			new Vector3(0, 0, 1));

		boundCorners[1] = Camera.main.ViewportToWorldPoint(
			new Vector3(1, 1, 1));



		// Packs min x, min y, max x, max y into x, y, z, w.
		var bounds = GetBounds(boundCorners);

		if (IsOutsideHorz(corners, bounds))
		{
			rt.anchoredPosition -= new Vector2(dir.x, 0);
		}

		if (IsOutsideVert(corners, bounds))
		{
			rt.anchoredPosition -= new Vector2(0, dir.y);
		}



	}


}
