// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI; buttons answer typed clicks, labels are kept for show.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		internal static readonly List<string> s_shown = new List<string>();
		internal static List<string> s_lastShown = new List<string>();
		internal static string s_click;		// the label clicked for the next pass

		public static bool enabled { get; set; } = true;

		internal static void BeginPass() { s_shown.Clear(); }
		internal static void EndPass()
		{
			s_lastShown = new List<string>(s_shown);
			s_click = null;
		}
		internal static void Reset() { s_shown.Clear(); s_lastShown.Clear(); s_click = null; }

		internal static bool DoButton(string label)
		{
			s_shown.Add("GUI Button " + label);
			return enabled && label == s_click;
		}
		internal static void DoLabel(string text) { s_shown.Add("GUI Label " + text); }

		public static bool Button(Rect position, string text) => DoButton(text);
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.DoButton(text);
		public static void Label(string text, params GUILayoutOption[] options) { GUI.DoLabel(text); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
	}
}
