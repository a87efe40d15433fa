// Stand-in for UnityEngine.Input, KeyCode, Cursor and CursorMode (engine not available here); the host's presses and gamepad feed it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Mouse0 = 323 }

    public enum CursorMode { ForceSoftware }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool pointerHeld;
        internal static bool pointerDown;
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKeyDown => pointerDown || keysDown.Count > 0;
        public static bool anyKey => pointerHeld || anyKeyDown;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key) || (key == KeyCode.Mouse0 && pointerDown);

        /// <summary>The value the host last set for the axis (0 before).</summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    }

    public static class Cursor
    {
        /// <summary>The texture last set (nothing is drawn).</summary>
        public static Texture2D StandInTexture { get; internal set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => StandInTexture = texture;
    }
}
