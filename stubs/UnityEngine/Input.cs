// Stand-in for Unity's Input: mouse, touches, keys and axes, all set from outside by the Player/tests:
//   Input.SetMouse(Vector3 position, bool leftPressed)  position + left button (Down/Up come from the change)
//   Input.SetMousePosition(Vector3 p), Input.SetMouseButton(int button, bool pressed)
//   Input.SetTouches(params Touch[] touches)            the touches of the next frame only (give phases yourself)
//   Input.SetKey(KeyCode key, bool pressed)             held state (Down/Up come from the change)
//   Input.SetAxis(string axis, float value)             e.g. "Mouse ScrollWheel"; lasts the next frame only
// Down/Up flags, touches and axes are cleared at the end of each EngineLoop.RunFrame.
using System.Collections.Generic;
namespace UnityEngine {
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public struct Touch {
	public int fingerId { get; set; }
	public Vector2 position { get; set; }
	public Vector2 deltaPosition { get; set; }
	public float deltaTime { get; set; }
	public int tapCount { get; set; }
	public TouchPhase phase { get; set; }
}
public enum KeyCode {
	None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
	Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
	A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
	KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
	F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
	RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
	Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
}
public static class Input {
	static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
	static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
	static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
	static Touch[] current = new Touch[0];
	public static Vector3 mousePosition { get; private set; }
	public static bool multiTouchEnabled { get; set; } = true;
	public static bool GetMouseButton(int button) => button >= 0 && button < 3 && held[button];
	public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && down[button];
	public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && up[button];
	public static int touchCount => current.Length;
	public static Touch GetTouch(int index) => current[index];
	public static Touch[] touches => (Touch[])current.Clone();
	public static bool GetKey(KeyCode key) => keys.Contains(key) || (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 && held[key - KeyCode.Mouse0]);
	public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key) || (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 && down[key - KeyCode.Mouse0]);
	public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;

	public static void SetMousePosition(Vector3 position) => mousePosition = position;
	public static void SetMouseButton(int button, bool pressed) {
		if (held[button] == pressed) return;
		held[button] = pressed;
		if (pressed) down[button] = true; else up[button] = true;
	}
	public static void SetMouse(Vector3 position, bool leftPressed) { mousePosition = position; SetMouseButton(0, leftPressed); }
	public static void SetTouches(params Touch[] touches) => current = touches ?? new Touch[0];
	public static void SetKey(KeyCode key, bool pressed) {
		if (pressed && keys.Add(key)) keysDown.Add(key); else if (!pressed) keys.Remove(key);
	}
	public static void SetAxis(string axisName, float value) => axes[axisName] = value;
	internal static void EndFrame() {
		for (int i = 0; i < 3; i++) down[i] = up[i] = false;
		keysDown.Clear(); axes.Clear(); current = new Touch[0];
	}
	internal static void Reset() { EndFrame(); for (int i = 0; i < 3; i++) held[i] = false; keys.Clear(); mousePosition = Vector3.zero; multiTouchEnabled = true; }
}
}
