// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour, MonoBehaviour, attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;
		readonly int m_id = ++s_lastId;
		static int s_lastId;

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
		public override int GetHashCode() => m_id;

		// Unity's "fake null": a destroyed object equals null.
		internal static bool Alive(Object o) => (object)o != null && !o.m_destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			return la && lb ? ReferenceEquals(a, b) : la == lb;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (Alive(obj)) Engine.DestroyNow(obj); }

		// Only root objects (or components on them) are kept, as in Unity.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null)
				return;
			if (go.transform.parent != null)
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
			else
				go.m_keep = true;
		}

		public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true, m_keep, m_asset;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_asset = Engine.prefabMode;
			m_transform = new Transform();
			Attach(m_transform);
			Engine.s_objects.Add(this);
			Engine.Changed();
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is stored here, whereas Unity throws when the tag is not defined in the
		/// project's tag list, so a misspelled tag fails in Unity but not in this stub.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		/// <summary>
		/// Any int is kept here, whereas Unity accepts only 0 to 31 and logs an error for other
		/// values.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf => m_activeSelf;

		// A prefab asset (and everything under it) is in no scene: never active, gets no messages.
		public bool isPrefabAsset
		{
			get { for (Transform t = m_transform; t != null; t = t.m_parent) if (t.m_gameObject.m_asset) return true; return false; }
			set { Engine.ChangeHierarchy(this, () => m_asset = value); }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed)
					return false;
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_gameObject.m_activeSelf || t.m_gameObject.m_asset)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf != value)
				Engine.ChangeHierarchy(this, () => m_activeSelf = value);
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null)
					AddComponent(rc.m_Type0);
			if (typeof(Transform).IsAssignableFrom(type))
				return type.IsInstanceOfType(m_transform) ? m_transform : ReplaceTransform(type);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		// Adding a RectTransform replaces the Transform, keeping its place, values and children.
		internal Transform ReplaceTransform(Type type)
		{
			Transform old = m_transform, made = (Transform)Activator.CreateInstance(type, true);
			made.m_gameObject = this;
			made.CopyTransform(old);
			made.m_parent = old.m_parent;
			if (old.m_parent != null)
				old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = made;
			made.m_children.AddRange(old.m_children);
			foreach (Transform child in made.m_children)
				child.m_parent = made;
			old.m_children.Clear();
			old.m_parent = null;
			old.m_destroyed = true;
			m_components[m_components.IndexOf(old)] = made;
			m_transform = made;
			return made;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component[] GetComponents(Type type) => m_components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);

		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			Component[] all = GetComponentsInChildren(type, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject go in Subtree())
				if (includeInactive || go.activeInHierarchy)
					found.AddRange(go.GetComponents(type));
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);

		public Component GetComponentInParent(Type type, bool includeInactive = false)
		{
			for (Transform t = m_transform; t != null; t = t.m_parent) {
				Component c = includeInactive || t.m_gameObject.activeInHierarchy ? t.m_gameObject.GetComponent(type) : null;
				if (c != null)
					return c;
			}
			return null;
		}
		public T GetComponentInParent<T>(bool includeInactive = false) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
		// This object and all below it, depth first.
		internal List<GameObject> Subtree()
		{
			List<GameObject> list = new List<GameObject>();
			void Walk(Transform t) { list.Add(t.m_gameObject); foreach (Transform c in t.m_children) Walk(c); }
			Walk(m_transform);
			return list;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject?.m_transform;
		public override string name { get { return m_gameObject != null ? m_gameObject.name : base.name; } set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>(bool includeInactive = false) => m_gameObject.GetComponentInParent<T>(includeInactive);

		// Per-frame work of a stand-in component (animations, sounds) on an active object.
		internal virtual void Tick(float deltaTime) { }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (this is MonoBehaviour b)
					Engine.EnabledChanged(b);
			}
		}
		public bool isActiveAndEnabled => m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_onEnabled, m_started, m_pending;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	// ---- attributes ----
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	public class PropertyAttribute : Attribute { }
	/// <summary>
	/// The header text is dropped in this stub, while Unity's HeaderAttribute keeps it in a public
	/// header field.
	/// </summary>
	public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	/// <summary>
	/// The tooltip text is dropped in this stub, while Unity's TooltipAttribute keeps it in a
	/// public tooltip field.
	/// </summary>
	public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Unity's RequireComponent also has m_Type1 and m_Type2, with constructors taking two or
		/// three types; this stub holds one type, so AddComponent adds only that one.
		/// </summary>
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public string oldName { get; }
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
	}
}
