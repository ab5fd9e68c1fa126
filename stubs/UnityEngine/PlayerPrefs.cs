// Stand-in for the Unity engine (not Unity's code): PlayerPrefs kept in a file, one "key<TAB>type<TAB>value" a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		static string s_path;

		// Loads the file (made empty if missing); every later change is written to it.
		public static void Open(string path)
		{
			s_path = path;
			s_values.Clear();
			if (!File.Exists(path)) {
				Save();
				return;
			}
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
				string[] p = line.Split('\t');
				if (p.Length < 3)
					continue;
				string key = Unescape(p[0]), value = Unescape(p[2]);
				if (p[1] == "int")
					s_values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (p[1] == "float")
					s_values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else
					s_values[key] = value;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => s_values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		/// <summary>
		/// Each Set call here rewrites the whole file at once, while Unity keeps changes in memory
		/// until Save or a normal quit.
		/// </summary>
		public static void SetInt(string key, int value) { s_values[key] = value; Save(); }
		public static void SetString(string key, string value) { s_values[key] = value ?? ""; Save(); }

		public static void Save()
		{
			if (s_path == null)
				return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in s_values) {
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(s_path, sb.ToString(), Encoding.UTF8);
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}
}
