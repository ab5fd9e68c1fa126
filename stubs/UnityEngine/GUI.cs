// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI; buttons answer typed clicks, labels are kept for show.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
		public Texture2D background { get; set; }
	}

	public class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle box { get; set; } = new GUIStyle();
	}

	public class GUIContent
	{
		public string text { get; set; }
		public Texture image { get; set; }
		public GUIContent() { text = ""; }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		internal static readonly List<string> s_shown = new List<string>();
		internal static List<string> s_lastShown = new List<string>();
		internal static string s_click;		// the label clicked for the next pass

		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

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
		public static bool Button(Rect position, string text, GUIStyle style) => DoButton(text);
		public static bool Button(Rect position, GUIContent content) => DoButton(content.text);
		public static bool Button(Rect position, Texture image) => DoButton(image != null ? image.name : "");
		public static void Label(Rect position, string text) { DoLabel(text); }
		public static void Label(Rect position, string text, GUIStyle style) { DoLabel(text); }
		public static void Label(Rect position, GUIContent content) { DoLabel(content.text); }
		public static void Box(Rect position, string text) { DoLabel(text); }
		public static void Box(Rect position, string text, GUIStyle style) { DoLabel(text); }
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool Toggle(Rect position, bool value, string text) => DoButton(text) ? !value : value;
		public static string TextField(Rect position, string text) { DoLabel(text); return text; }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.DoButton(text);
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.DoButton(text);
		public static bool Button(GUIContent content, params GUILayoutOption[] options) => GUI.DoButton(content.text);
		public static void Label(string text, params GUILayoutOption[] options) { GUI.DoLabel(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.DoLabel(text); }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.DoLabel(text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => GUI.DoButton(text) ? !value : value;
		public static string TextField(string text, params GUILayoutOption[] options) { GUI.DoLabel(text); return text; }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
		public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
		public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
	}
}
