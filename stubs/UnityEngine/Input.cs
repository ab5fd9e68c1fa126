// Stand-in for the Unity engine (not Unity's code): Input, set by the player through PressMouse/MoveMouse/ReleaseMouse/PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// A Down or Up edge is seen during the next frame only; a held button stays held until released.
	public static class Input
	{
		static readonly bool[] s_held = new bool[3], s_down = new bool[3], s_up = new bool[3];
		static readonly HashSet<KeyCode> s_keysHeld = new HashSet<KeyCode>(), s_keysDown = new HashSet<KeyCode>(), s_keysUp = new HashSet<KeyCode>(), s_tapped = new HashSet<KeyCode>();
		static Vector3 s_mouse;

		public static Vector3 mousePosition => s_mouse;
		public static bool GetMouseButtonDown(int button) => s_down[button];
		public static bool GetMouseButton(int button) => s_held[button];
		public static bool GetMouseButtonUp(int button) => s_up[button];
		public static bool GetKeyDown(KeyCode key) => s_keysDown.Contains(key);
		public static bool GetKey(KeyCode key) => s_keysHeld.Contains(key);
		public static bool GetKeyUp(KeyCode key) => s_keysUp.Contains(key);
		public static bool anyKey => s_keysHeld.Count > 0 || s_held[0] || s_held[1] || s_held[2];
		public static bool anyKeyDown => s_keysDown.Count > 0 || s_down[0] || s_down[1] || s_down[2];
		public static int touchCount => 0;
		public static bool touchSupported => false;
		public static bool multiTouchEnabled { get; set; }
		public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
		public static float GetAxis(string axisName) => 0;

		// ---- set by the player (positions in screen pixels) ----
		public static void PressMouse(float x, float y) { s_mouse = new Vector3(x, y, 0); s_held[0] = true; s_down[0] = true; }
		public static void MoveMouse(float x, float y) { s_mouse = new Vector3(x, y, 0); }
		public static void ReleaseMouse(float x, float y) { s_mouse = new Vector3(x, y, 0); s_held[0] = false; s_up[0] = true; }
		// A key pressed for one frame and released at its end.
		public static void PressKey(KeyCode key) { s_keysDown.Add(key); s_keysHeld.Add(key); s_tapped.Add(key); }

		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++)
				s_down[i] = s_up[i] = false;
			s_keysDown.Clear();
			s_keysUp.Clear();
			foreach (KeyCode key in s_tapped) {
				s_keysHeld.Remove(key);
				s_keysUp.Add(key);
			}
			s_tapped.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			EndFrame();
			s_held[0] = s_held[1] = s_held[2] = false;
			s_keysHeld.Clear();
			s_mouse = Vector3.zero;
		}
	}
}
