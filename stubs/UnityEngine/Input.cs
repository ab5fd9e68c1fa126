// Stand-in for the Unity engine (not Unity's code): Input, set by the player through PressMouse/MoveMouse/ReleaseMouse/PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	// A Down or Up edge is seen during the next frame only; a held button stays held until released.
	public static class Input
	{
		static readonly bool[] s_held = new bool[3], s_down = new bool[3], s_up = new bool[3];
		static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
		static Vector3 s_mouse;

		public static Vector3 mousePosition => s_mouse;
		public static bool GetMouseButtonDown(int button) => s_down[button];
		public static bool GetMouseButton(int button) => s_held[button];
		public static bool GetMouseButtonUp(int button) => s_up[button];
		public static bool GetKeyDown(KeyCode key) => s_keysDown.Contains(key);

		// ---- set by the player (positions in screen pixels) ----
		public static void PressMouse(float x, float y) { s_mouse = new Vector3(x, y, 0); s_held[0] = true; s_down[0] = true; }
		public static void MoveMouse(float x, float y) { s_mouse = new Vector3(x, y, 0); }
		public static void ReleaseMouse(float x, float y) { s_mouse = new Vector3(x, y, 0); s_held[0] = false; s_up[0] = true; }
		// A key pressed for one frame and released at its end.
		public static void PressKey(KeyCode key) { s_keysDown.Add(key); }

		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++)
				s_down[i] = s_up[i] = false;
			s_keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			s_held[0] = s_held[1] = s_held[2] = false;
			s_mouse = Vector3.zero;
		}
	}
}
