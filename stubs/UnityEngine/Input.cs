// Stand-in for the Unity engine: Input. The host sets axes, keys, buttons, the mouse and touches
// (Host.SetAxis, SetKey, SetButton, SetMouse, SetTouches); GetKeyDown/Up and GetButtonDown are
// true for the one frame in which the state changed.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Space, R, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        internal static HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
        internal static HashSet<int> mouseButtons = new HashSet<int>();
        internal static bool mousePressed, lastMouse;
        internal static Touch[] touches = new Touch[0];
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<string> buttonsDown = new HashSet<string>();

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(keys); down.ExceptWith(lastKeys);
            up = new HashSet<KeyCode>(lastKeys); up.ExceptWith(keys);
            lastKeys = new HashSet<KeyCode>(keys);
            buttonsDown = new HashSet<string>(buttons); buttonsDown.ExceptWith(lastButtons);
            lastButtons = new HashSet<string>(buttons);
            mousePressed = mouseButtons.Contains(0) && !lastMouse;
            lastMouse = mouseButtons.Contains(0);
        }
        internal static void Reset()
        {
            axes.Clear(); keys.Clear(); lastKeys.Clear(); buttons.Clear(); lastButtons.Clear(); mouseButtons.Clear();
            touches = new Touch[0]; mousePressed = lastMouse = false; down.Clear(); up.Clear(); buttonsDown.Clear(); mousePosition = Vector3.zero;
        }

        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
        public static float GetAxisRaw(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        public static bool GetMouseButton(int button) { return mouseButtons.Contains(button); }
    }
}
