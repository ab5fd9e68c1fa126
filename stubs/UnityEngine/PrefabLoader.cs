// Part of the Unity stand-in (not Unity's code): builds the prefab of Resources/<name>.json, a GameObject tree with its components, whose fields are set by name as Unity's serializer sets them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Resources.Load's builder. A file holds one GameObject:
	///   { "name", "tag", "layer", "active", "position", "scale", "euler",
	///     "components": [ { "type": "CircleCollider2D", "radius": 50 }, ... ], "children": [ ...same shape... ] }
	/// Fields are set by name: public and [SerializeField] fields of the component and its bases (for the
	/// stand-in's own types also public properties), nested [Serializable] classes as objects, lists and
	/// arrays as arrays, enums by name ("A, B" for flags), Vector2/3/4, Quaternion and Color as arrays.
	/// A GameObject or component field takes a path in this prefab ("Child/Sub", "" or "." for the root), a
	/// resource name, or a resource name and a path in it ("GameBoosterManager/Horizontal"). Any other
	/// UnityEngine.Object field (Sprite, AudioClip, AnimationClip, Texture2D, Material) takes a name and gets
	/// a new blank of that name; an AnimationClip may be { "name": ..., "length": seconds }.
	/// As in Unity, a serialized field of a [Serializable] class, list, array or string is never left null.
	/// The prefab is built once, marked as an asset (no messages, kept through scene loads) and the same
	/// object is handed back for every later load. A mistake in a file throws, naming the file and field.
	/// </summary>
	public static class PrefabLoader
	{
		/// <summary>The folder of the .json files: Resources/ beside the program unless set.</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		static readonly Dictionary<string, Prefab> s_loaded = new Dictionary<string, Prefab>();
		static readonly Dictionary<string, Type> s_componentTypes = new Dictionary<string, Type>();

		sealed class Prefab
		{
			public string file;
			public GameObject root;
			public readonly Dictionary<string, GameObject> paths = new Dictionary<string, GameObject>();
		}

		/// <summary>
		/// The prefab of Resources/&lt;name&gt;.json, built on first use; null when there is no such file.
		/// </summary>
		public static GameObject Load(string name)
		{
			Prefab prefab = Find(name);
			return prefab == null ? null : prefab.root;
		}

		static string FileOf(string name) => Path.Combine(folder, name + ".json");

		static Prefab Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			// After Engine.Reset the old objects are gone and the prefab is built again.
			if (s_loaded.TryGetValue(name, out Prefab done) && Object.Alive(done.root))
				return done;
			string file = FileOf(name);
			if (!File.Exists(file))
				return null;

			Prefab prefab = new Prefab { file = name + ".json" };
			List<KeyValuePair<object, JsonElement>> pending = new List<KeyValuePair<object, JsonElement>>();
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true })) {
				bool wasPrefabMode = Engine.prefabMode;
				Engine.prefabMode = true;
				try {
					// Objects made in prefab mode are assets: no messages, not in the scene.
					prefab.root = Build(prefab, doc.RootElement, null, "", pending);
					// Kept before the fields are set, so a reference back to this prefab finds it.
					s_loaded[name] = prefab;
					foreach (KeyValuePair<object, JsonElement> p in pending) {
						Component component = (Component)p.Key;
						string where = PathOf(prefab, component.gameObject) + "." + component.GetType().Name;
						SetMembers(prefab, component, component.GetType(), p.Value, where, true);
						FillDefaults(component, 0, new HashSet<Type>());
					}
				} catch {
					s_loaded.Remove(name);
					throw;
				} finally {
					Engine.prefabMode = wasPrefabMode;
				}
			}
			return prefab;
		}

		static string PathOf(Prefab prefab, GameObject go)
		{
			foreach (KeyValuePair<string, GameObject> kv in prefab.paths)
				if (kv.Value == go)
					return kv.Key == "" ? prefab.root.name : kv.Key;
			return go.name;
		}

		static Exception Fail(Prefab prefab, string where, string message) =>
			new InvalidDataException("Resources/" + prefab.file + ": " + where + ": " + message);

		// ---- the tree ----

		static GameObject Build(Prefab prefab, JsonElement node, Transform parent, string path, List<KeyValuePair<object, JsonElement>> pending)
		{
			string where = path == "" ? "(root)" : path;
			if (node.ValueKind != JsonValueKind.Object)
				throw Fail(prefab, where, "a GameObject must be a JSON object");
			string name = node.TryGetProperty("name", out JsonElement n) ? n.GetString() : Path.GetFileNameWithoutExtension(prefab.file);
			if (parent != null)
				path = path == "" ? name : path + "/" + name;
			where = path == "" ? name : path;

			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent, false);
			if (!prefab.paths.ContainsKey(path))
				prefab.paths[path] = go;

			JsonElement children = default;
			foreach (JsonProperty p in node.EnumerateObject()) {
				switch (p.Name) {
				case "name":
					break;
				case "tag":
					go.tag = p.Value.GetString();
					break;
				case "layer":
					go.layer = p.Value.GetInt32();
					break;
				case "active":
					break;
				case "position":
				case "scale":
				case "euler":
					break;
				case "components":
					if (p.Value.ValueKind != JsonValueKind.Array)
						throw Fail(prefab, where, "components must be an array");
					foreach (JsonElement c in p.Value.EnumerateArray()) {
						if (c.ValueKind != JsonValueKind.Object || !c.TryGetProperty("type", out JsonElement typeName) || typeName.ValueKind != JsonValueKind.String)
							throw Fail(prefab, where, "each component needs a \"type\"");
						Type type = ComponentType(typeName.GetString());
						if (type == null)
							throw Fail(prefab, where, "no component type '" + typeName.GetString() + "'");
						Component existing = typeof(Transform).IsAssignableFrom(type) ? null : go.GetComponent(type);
						// A component added before by RequireComponent is the one the data describes.
						Component made = existing != null && existing.GetType() == type && !pending.Exists(q => q.Key == (object)existing)
							? existing : go.AddComponent(type);
						pending.Add(new KeyValuePair<object, JsonElement>(made, c));
					}
					break;
				case "children":
					if (p.Value.ValueKind != JsonValueKind.Array)
						throw Fail(prefab, where, "children must be an array");
					children = p.Value;
					break;
				default:
					throw Fail(prefab, where, "unknown GameObject key '" + p.Name + "'");
				}
			}
			// The transform's values go on the transform the object ends with (a RectTransform replaces it).
			if (node.TryGetProperty("position", out JsonElement pos))
				go.transform.localPosition = (Vector3)Convert(prefab, typeof(Vector3), pos, where + ".position");
			if (node.TryGetProperty("scale", out JsonElement scale))
				go.transform.localScale = (Vector3)Convert(prefab, typeof(Vector3), scale, where + ".scale");
			if (node.TryGetProperty("euler", out JsonElement euler))
				go.transform.localEulerAngles = (Vector3)Convert(prefab, typeof(Vector3), euler, where + ".euler");
			if (children.ValueKind == JsonValueKind.Array)
				foreach (JsonElement child in children.EnumerateArray())
					Build(prefab, child, go.transform, path, pending);
			if (node.TryGetProperty("active", out JsonElement active))
				go.SetActive(active.GetBoolean());
			return go;
		}

		internal static Type ComponentType(string name)
		{
			lock (s_componentTypes) {
				if (s_componentTypes.TryGetValue(name, out Type known))
					return known;
				Type found = SearchComponentType(name);
				if (found == null && LoadProgramAssemblies())
					found = SearchComponentType(name);
				if (found != null)
					s_componentTypes[name] = found;
				return found;
			}
		}

		static Type SearchComponentType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in SafeTypes(a))
					if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
						return t;
			return null;
		}

		// The game's assembly may not be loaded yet when nothing has touched its types: load the program's own.
		static bool LoadProgramAssemblies()
		{
			HashSet<string> loaded = new HashSet<string>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				loaded.Add(a.GetName().Name);
			bool any = false;
			foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")) {
				try {
					AssemblyName assemblyName = AssemblyName.GetAssemblyName(file);
					if (loaded.Contains(assemblyName.Name))
						continue;
					Assembly.Load(assemblyName);
					any = true;
				} catch (Exception) {
					// not a loadable assembly
				}
			}
			return any;
		}

		static Type[] SafeTypes(Assembly a)
		{
			try {
				return a.GetTypes();
			} catch (ReflectionTypeLoadException e) {
				return Array.FindAll(e.Types, t => t != null);
			}
		}

		// ---- members ----

		static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

		static bool IsSerializedField(FieldInfo f) =>
			!f.IsStatic && !f.IsInitOnly && !f.IsLiteral && (f.Attributes & FieldAttributes.NotSerialized) == 0
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
			&& !typeof(Delegate).IsAssignableFrom(f.FieldType);

		/// <summary>A serialized field (or, on the stand-in's own types, a public field or settable property) by name.</summary>
		static MemberInfo FindMember(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				if (IsEngineType(t)) {
					FieldInfo pf = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
					if (pf != null && !pf.IsInitOnly)
						return pf;
					PropertyInfo pp = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
					if (pp != null && pp.CanWrite && pp.GetIndexParameters().Length == 0)
						return pp;
					continue;
				}
				FieldInfo f = t.GetField(name, flags);
				if (f != null && IsSerializedField(f))
					return f;
				foreach (FieldInfo old in t.GetFields(flags))
					if (IsSerializedField(old))
						foreach (Serialization.FormerlySerializedAsAttribute a in old.GetCustomAttributes(typeof(Serialization.FormerlySerializedAsAttribute), false))
							if (a.oldName == name)
								return old;
			}
			return null;
		}

		static void SetMembers(Prefab prefab, object target, Type type, JsonElement data, string where, bool isComponent)
		{
			if (data.ValueKind != JsonValueKind.Object)
				throw Fail(prefab, where, "expected a JSON object for " + type.Name);
			foreach (JsonProperty p in data.EnumerateObject()) {
				if (isComponent && p.Name == "type")
					continue;
				MemberInfo member = FindMember(type, p.Name);
				if (member == null)
					throw Fail(prefab, where, "no serialized field '" + p.Name + "' in " + type.Name);
				string at = where + "." + p.Name;
				if (member is FieldInfo f)
					f.SetValue(target, Convert(prefab, f.FieldType, p.Value, at));
				else {
					PropertyInfo prop = (PropertyInfo)member;
					prop.SetValue(target, Convert(prefab, prop.PropertyType, p.Value, at));
				}
			}
		}

		// ---- values ----

		static object Convert(Prefab prefab, Type type, JsonElement v, string where)
		{
			try {
				return ConvertValue(prefab, type, v, where);
			} catch (InvalidDataException) {
				throw;
			} catch (Exception e) when (e is FormatException || e is InvalidOperationException || e is OverflowException || e is ArgumentException) {
				throw Fail(prefab, where, "cannot read " + v.GetRawText() + " as " + type.Name + " (" + e.Message + ")");
			}
		}

		static object ConvertValue(Prefab prefab, Type type, JsonElement v, string where)
		{
			if (v.ValueKind == JsonValueKind.Null) {
				if (type.IsValueType)
					throw Fail(prefab, where, "null for a " + type.Name);
				return null;
			}
			if (type == typeof(string))
				return v.GetString();
			if (type == typeof(bool))
				return v.GetBoolean();
			if (type.IsEnum) {
				if (v.ValueKind == JsonValueKind.Number)
					return Enum.ToObject(type, v.GetInt64());
				string s = v.GetString();
				foreach (string part in s.Split(','))
					if (!Enum.IsDefined(type, part.Trim()))
						throw Fail(prefab, where, "'" + part.Trim() + "' is not a " + type.Name);
				return Enum.Parse(type, s);
			}
			if (type.IsPrimitive || type == typeof(decimal)) {
				if (v.ValueKind != JsonValueKind.Number)
					throw Fail(prefab, where, "expected a number for " + type.Name);
				return System.Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
			}
			if (typeof(Object).IsAssignableFrom(type))
				return Reference(prefab, type, v, where);
			if (type.IsArray) {
				Type element = type.GetElementType();
				List<object> items = Items(prefab, element, v, where);
				Array array = Array.CreateInstance(element, items.Count);
				for (int i = 0; i < items.Count; i++)
					array.SetValue(items[i], i);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in Items(prefab, type.GetGenericArguments()[0], v, where))
					list.Add(item);
				return list;
			}
			if (type.IsValueType) {
				if (v.ValueKind == JsonValueKind.Array)
					return FromNumbers(prefab, type, v, where);
				object boxed = Activator.CreateInstance(type);
				SetMembers(prefab, boxed, type, v, where, false);
				return boxed;
			}
			if (IsSerializableClass(type)) {
				object made = Cloner.Create(type);
				SetMembers(prefab, made, type, v, where, false);
				FillDefaults(made, 1, new HashSet<Type> { type });
				return made;
			}
			throw Fail(prefab, where, "a field of type " + type.FullName + " is not serialized data");
		}

		static List<object> Items(Prefab prefab, Type element, JsonElement v, string where)
		{
			if (v.ValueKind != JsonValueKind.Array)
				throw Fail(prefab, where, "expected a JSON array");
			List<object> items = new List<object>();
			int i = 0;
			foreach (JsonElement e in v.EnumerateArray())
				items.Add(Convert(prefab, element, e, where + "[" + i++ + "]"));
			return items;
		}

		// Vector2/3/4, Quaternion, Color, Rect and the like: [a, b, ...] to the constructor taking that many numbers.
		static object FromNumbers(Prefab prefab, Type type, JsonElement v, string where)
		{
			int count = v.GetArrayLength();
			foreach (ConstructorInfo ctor in type.GetConstructors()) {
				ParameterInfo[] ps = ctor.GetParameters();
				if (ps.Length != count || !Array.TrueForAll(ps, q => q.ParameterType == typeof(float) || q.ParameterType == typeof(int)))
					continue;
				object[] args = new object[count];
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray()) {
					if (e.ValueKind != JsonValueKind.Number)
						throw Fail(prefab, where, "expected numbers for " + type.Name);
					args[i] = ps[i].ParameterType == typeof(int) ? (object)e.GetInt32() : (float)e.GetDouble();
					i++;
				}
				return ctor.Invoke(args);
			}
			throw Fail(prefab, where, type.Name + " has no constructor of " + count + " numbers");
		}

		static object Reference(Prefab prefab, Type type, JsonElement v, string where)
		{
			bool isSceneObject = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			if (!isSceneObject) {
				// Art, clips and sounds are named blanks.
				string blankName;
				float length = -1;
				if (v.ValueKind == JsonValueKind.String)
					blankName = v.GetString();
				else if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("name", out JsonElement bn)) {
					blankName = bn.GetString();
					foreach (JsonProperty p in v.EnumerateObject())
						if (p.Name == "length")
							length = (float)p.Value.GetDouble();
						else if (p.Name != "name")
							throw Fail(prefab, where, "a blank takes only \"name\" and \"length\", not '" + p.Name + "'");
				} else
					throw Fail(prefab, where, "expected the name of a blank " + type.Name);
				if (type.IsAbstract)
					throw Fail(prefab, where, "cannot make a blank of the abstract " + type.Name);
				Object blank = (Object)Activator.CreateInstance(type, true);
				blank.name = blankName;
				if (length >= 0)
					SetLength(prefab, blank, length, where);
				return blank;
			}
			if (v.ValueKind != JsonValueKind.String)
				throw Fail(prefab, where, "expected a path or resource name for " + type.Name);
			string reference = v.GetString();
			GameObject go = Resolve(prefab, reference);
			if (go == null)
				throw Fail(prefab, where, "'" + reference + "' is neither a path in this prefab nor a resource");
			if (type == typeof(GameObject))
				return go;
			Component c = go.GetComponent(type);
			if (c == null)
				throw Fail(prefab, where, "'" + reference + "' has no " + type.Name);
			return c;
		}

		static GameObject Resolve(Prefab prefab, string reference)
		{
			string path = reference == "." ? "" : reference.Trim('/');
			if (prefab.paths.TryGetValue(path, out GameObject inTree))
				return inTree;
			Prefab other = Find(path);
			if (other != null)
				return other.root;
			int slash = path.IndexOf('/');
			if (slash > 0) {
				other = Find(path.Substring(0, slash));
				if (other != null && other.paths.TryGetValue(path.Substring(slash + 1), out GameObject inOther))
					return inOther;
			}
			return null;
		}

		static void SetLength(Prefab prefab, Object blank, float length, string where)
		{
			for (Type t = blank.GetType(); t != null; t = t.BaseType) {
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				PropertyInfo p = t.GetProperty("length", flags);
				if (p != null && p.SetMethod != null) {
					p.SetValue(blank, length);
					return;
				}
				foreach (string fieldName in new[] { "length", "m_length", "<length>k__BackingField" }) {
					FieldInfo f = t.GetField(fieldName, flags);
					if (f != null && f.FieldType == typeof(float)) {
						f.SetValue(blank, length);
						return;
					}
				}
			}
			throw Fail(prefab, where, blank.GetType().Name + " has no length");
		}

		// ---- Unity's serializer leaves no serialized class, list, array or string null ----

		static bool IsSerializableClass(Type t) =>
			t.IsClass && !t.IsAbstract && !t.IsGenericType && t != typeof(string) && t != typeof(object)
			&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
			&& t.IsDefined(typeof(SerializableAttribute), false);

		static void FillDefaults(object target, int depth, HashSet<Type> stack)
		{
			if (depth > 7)
				return;
			for (Type t = target.GetType(); t != null && t != typeof(object) && !IsEngineType(t); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!IsSerializedField(f))
						continue;
					Type ft = f.FieldType;
					object value = f.GetValue(target);
					if (ft == typeof(string)) {
						if (value == null)
							f.SetValue(target, "");
					} else if (ft.IsArray && ft.GetArrayRank() == 1) {
						Type element = ft.GetElementType();
						if (value == null)
							f.SetValue(target, value = Array.CreateInstance(element, 0));
						FillElements((IList)value, element, depth, stack);
					} else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) {
						if (value == null)
							f.SetValue(target, value = Activator.CreateInstance(ft));
						FillElements((IList)value, ft.GetGenericArguments()[0], depth, stack);
					} else if (IsSerializableClass(ft) && !stack.Contains(ft)) {
						if (value == null)
							f.SetValue(target, value = Cloner.Create(ft));
						stack.Add(ft);
						FillDefaults(value, depth + 1, stack);
						stack.Remove(ft);
					}
				}
			}
		}

		static void FillElements(IList list, Type element, int depth, HashSet<Type> stack)
		{
			if (element == typeof(string)) {
				for (int i = 0; i < list.Count; i++)
					if (list[i] == null)
						list[i] = "";
				return;
			}
			if (!IsSerializableClass(element) || stack.Contains(element))
				return;
			stack.Add(element);
			for (int i = 0; i < list.Count; i++) {
				if (list[i] == null)
					list[i] = Cloner.Create(element);
				FillDefaults(list[i], depth + 1, stack);
			}
			stack.Remove(element);
		}
	}
}
