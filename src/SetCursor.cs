using UnityEngine;

public class SetCursor : MonoBehaviour {

	public Texture2D cursor1small;
	public Texture2D cursor1medium;
	public Texture2D cursor1big;
	public Texture2D cursor2small;
	public Texture2D cursor2medium;
	public Texture2D cursor2big;

	// Use this for initialization
	void Start () {
	
	}

	//this sets the cursor depending on the setting of the user
	//0: make sure default cursor is not selected
	//1: make sure no size in the PlayerPrefs is selected
	//finally set the cursor depending on the settings
	public void UpdateCursor() {
		
		// GetInt returns 0 for a missing key, so 0 means unset. It is stored as 1 and the method
		// runs again.
		int currCursor = PlayerPrefs.GetInt ("CursorShape");
		if (currCursor == 0) {
			PlayerPrefs.SetInt ("CursorShape", 1);
			UpdateCursor ();
			return;
		}

		// Same rule for size: unset becomes 1, so the second pass always finds both values at 1 or
		// more.
		int currCursorSize = PlayerPrefs.GetInt ("CursorSize");
		if (currCursorSize == 0) {
			PlayerPrefs.SetInt ("CursorSize", 1);
			UpdateCursor ();
			return;
		}

		// A shape other than 1–2 or a size other than 1–3 leaves this null. Unity then shows the
		// default cursor.
		Texture2D cursor = null;
		switch (currCursor) {
		case 1:
			switch (currCursorSize) {
			case 1:
				cursor = cursor1small;
				break;
			case 2:
				cursor = cursor1medium;
				break;
			case 3:
				cursor = cursor1big;
				break;
			}
			break;
		case 2:
			switch (currCursorSize) {
			case 1:
				cursor = cursor2small;
				break;
			case 2:
				cursor = cursor2medium;
				break;
			case 3:
				cursor = cursor2big;
				break;
			}
			break;
		}


		Cursor.SetCursor (cursor, Vector2.zero, CursorMode.ForceSoftware);
	}
}
