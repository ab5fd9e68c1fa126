// Stand-in for the Unity engine (not Unity's code): Instantiate, a deep copy of a hierarchy through the serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

#pragma warning disable SYSLIB0050 // [Serializable] and [NonSerialized] are what Unity's serializer reads

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly s_stubs = typeof(Object).Assembly;

		internal static Object Clone(Object original, Transform parent)
		{
			if (!Object.Alive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				// An asset (material, sprite...): a copy of all its fields.
				Object asset = (Object)Create(original.GetType());
				CopyFields(original, asset, map, true);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			GameObject copy = null;
			Engine.Defer(() => {
				var pairs = new List<KeyValuePair<Component, Component>>();
				copy = CopyObject(source.transform, map, pairs);
				copy.name = source.name + "(Clone)";
				foreach (var pair in pairs)
					CopyComponent(pair.Key, pair.Value, map);
				Transform t = copy.transform;
				if (parent == null && source.transform.parent != null) {
					t.position = source.transform.position;
					t.rotation = source.transform.rotation;
				}
				if (parent != null)
					t.SetParent(parent, false);
			});
			return original is GameObject ? copy : (Object)map[original];
		}

		// The objects and components, with fresh instances (field initializers run); fields are copied after.
		static GameObject CopyObject(Transform src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject s = src.gameObject, d = new GameObject(s.name);
			d.m_asset = false;
			d.tag = s.tag;
			d.layer = s.layer;
			d.m_activeSelf = s.m_activeSelf;
			map[s] = d;
			foreach (Component c in s.m_components) {
				if (c.m_destroyed)
					continue;
				Component dc;
				if (c is Transform ct) {
					Transform dt = c.GetType() == typeof(Transform) ? d.transform : d.ReplaceTransform(c.GetType());
					dt.CopyTransform(ct);
					dc = dt;
				} else {
					dc = (Component)Create(c.GetType());
					d.Attach(dc);
					Engine.ComponentAdded(dc);
					pairs.Add(new KeyValuePair<Component, Component>(c, dc));
				}
				map[c] = dc;
			}
			foreach (Transform child in src.m_children) {
				Transform ct = CopyObject(child, map, pairs).transform;
				ct.m_parent = d.transform;
				d.transform.m_children.Add(ct);
			}
			return d;
		}

		static void CopyComponent(Component s, Component d, Dictionary<object, object> map)
		{
			if (s is Behaviour sb)
				((Behaviour)d).m_enabled = sb.m_enabled;
			CopyFields(s, d, map, false);
		}

		// Stand-in types copy all their state; the game's types copy what Unity serializes.
		static void CopyFields(object s, object d, Dictionary<object, object> map, bool stubsOnly, int depth = 0)
		{
			for (Type t = s.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
				&& t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				bool all = t.Assembly == s_stubs;
				if (stubsOnly && !all)
					continue;
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if (!all && !IsSerialized(f))
						continue;
					f.SetValue(d, CopyValue(f.GetValue(s), f.FieldType, map, all, depth));
				}
			}
		}

		static object CopyValue(object v, Type declared, Dictionary<object, object> map, bool all, int depth)
		{
			if (v == null) {
				// Unity's serializer never leaves a serializable class field empty.
				return !all && depth < 7 && IsSerializableClass(declared) ? Create(declared) : null;
			}
			if (v is Object o)
				return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || v is Delegate || v is Type)
				return v;
			if (v is UnityEventBase)
				return Create(t);	// listeners added at run time are not copied
			if (depth > 10)
				return all ? v : null;
			if (v is Array a) {
				Type e = t.GetElementType();
				Array n = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue(CopyValue(a.GetValue(i), e, map, all, depth + 1), i);
				return n;
			}
			if (v is IList list && t.IsGenericType) {
				Type e = t.GetGenericArguments()[0];
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object item in list)
					n.Add(CopyValue(item, e, map, all, depth + 1));
				return n;
			}
			if (v is IDictionary dict) {
				IDictionary n = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry entry in dict)
					n[entry.Key] = CopyValue(entry.Value, typeof(object), map, all, depth + 1);
				return n;
			}
			if (!all && !IsSerializableClass(t))
				return null;
			// Plain serializable objects reached twice share one copy here, while Unity's
			// serializer stores such objects inline, so each field of a Unity clone gets its own
			// copy.
			if (map.TryGetValue(v, out object done))
				return done;
			object copy = Create(t);
			map[v] = copy;
			CopyFields(v, copy, map, false, depth + 1);
			return copy;
		}

		// Public or [SerializeField], not [NonSerialized], not readonly, of a type Unity can serialize.
		static bool IsSerialized(FieldInfo f)
		{
			if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly)
				return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsElementType(t.GetGenericArguments()[0]);
			return IsElementType(t);
		}

		static bool IsElementType(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
			|| (t.IsValueType && (t.Assembly == s_stubs || Marked(t))) || IsSerializableClass(t) || typeof(UnityEventBase).IsAssignableFrom(t);

		static bool IsSerializableClass(Type t) => t.IsClass && !t.IsAbstract && Marked(t) && !typeof(Delegate).IsAssignableFrom(t)
			&& !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			&& !t.FullName.StartsWith("System.");

		static bool Marked(Type t) => t.IsSerializable;

		// A new instance with its field initializers run (or blank when there is no parameterless constructor).
		internal static object Create(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
