/*
 * Logs Xbox controller input each frame for testing. Update reads the listed buttons and axes and
 * one shared trigger axis, then hands each result to a Test method that logs only active entries.
 * A button counts only in the frame it goes down, and an axis only when its magnitude exceeds 0.1,
 * so idle input logs nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class XboxControllerInput : MonoBehaviour
{

	/// <summary>
	/// Only the first name is read; the second is reported when that axis is negative.
	/// </summary>
	static readonly string[] shared_axes = { "XboxLTSA", "XboxRTSA" };

	static readonly string[] axes = { "XboxLS", "XboxRS", "XboxLSH", "XboxLSV", "XboxRSH", "XboxRSV", "XboxDpadH", "XboxDpadV", "XboxLT", "XboxRT" };

	static readonly string[] buttons = { "XboxA", "XboxB", "XboxX", "XboxY", "XboxLB", "XboxRB", "XboxView", "XboxMenu" };


	// Update is called once per frame
	void Update()
	{
		var buttonValues = ReadButtonInput(buttons);
		var axisValues = ReadAxisInput(axes);
		var sharedAxisValue = ReadSharedAxisInput(shared_axes[0], shared_axes[1]);

		TestButtons(buttonValues);
		TestAxes(axisValues);
		TestSharedAxes(sharedAxisValue);

	}

	static void TestButtons(Dictionary<string, bool> buttonValues)
	{
		var pressedButtons =
			from kvp in buttonValues
			where kvp.Value
			select kvp.Key + " pressed";

		// Aggregate with no seed needs at least one element, hence the emptiness check.
		if (!pressedButtons.IsEmpty())
		{
			var outputString = pressedButtons.Aggregate((s0, s1) => s0 + "\n" + s1);
			Debug.Log(outputString);
		}
	}

	static void TestAxes(Dictionary<string, float> axisValues)
	{
		var activeAxes =
			from kvp in axisValues
			where Mathf.Abs(kvp.Value) > 0.1f
			select kvp.Key + " value: " + kvp.Value;

		if (!activeAxes.IsEmpty())
		{
			var outputString = activeAxes.Aggregate((s0, s1) => s0 + "\n" + s1);
			Debug.Log(outputString);
		}
	}

	static void TestSharedAxes(KeyValuePair<string, float> axisValue)
	{
		if (Mathf.Abs(axisValue.Value) > 0.1f)
		{
			Debug.Log(axisValue.Key + " value: " + axisValue.Value);
		}
	}

	static Dictionary<string, float> ReadAxisInput(string[] axes)
	{
		return (from a in axes
				select new KeyValuePair<string, float>(a, Input.GetAxis(a)))
				.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
	}

	/// <summary>
	/// Example: v = -0.5 returns (XboxRTSA, -0.5); v = 0.05 returns (none, 0).
	/// </summary>
	static KeyValuePair<string, float> ReadSharedAxisInput(string axis0, string axis1)
	{
		var v = Input.GetAxis(axis0);

		return new KeyValuePair<string, float>(
			(Mathf.Abs(v) > 0.1f) ? ((v > 0) ? axis0 : axis1) : "none",
			(Mathf.Abs(v) > 0.1f) ? v : 0);

	}

	static Dictionary<string, bool> ReadButtonInput(string[] buttons)
	{
		return (from b in buttons
				select new KeyValuePair<string, bool>(b, Input.GetButtonDown(b)))
				.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
	}




}
