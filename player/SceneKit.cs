using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start's part of a scene file: objects made from the real classes, and a field that only
/// needs some object of its type given a fresh blank one named after the field.
/// </summary>
public static class SceneKit
{
	public static GameObject Node(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, int depth = 2) where T : Component
	{
		return Fill(Node(name, parent).AddComponent<T>(), depth);
	}

	/// <summary>
	/// Gives each empty serialized field of an object type (GameObject, a component, a sprite or a
	/// clip) a blank of that type named after the field; own classes are filled in turn.
	/// </summary>
	public static T Fill<T>(T component, int depth = 2) where T : Component
	{
		for (Type type = component.GetType(); type != null && type.Assembly != typeof(GameObject).Assembly; type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!(field.IsPublic || field.IsDefined(typeof(SerializeField), false)) || field.IsNotSerialized)
					continue;
				UnityEngine.Object value = field.GetValue(component) as UnityEngine.Object;
				if (value != null || !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || field.FieldType.IsAbstract)
					continue;
				field.SetValue(component, Blank(field.FieldType, field.Name, component.transform, depth));
			}
		}
		return component;
	}

	static UnityEngine.Object Blank(Type type, string name, Transform parent, int depth)
	{
		if (type == typeof(GameObject))
			return Node(name, parent);
		if (type == typeof(Transform))
			return Node(name, parent).transform;
		if (typeof(Component).IsAssignableFrom(type))
		{
			Component made = Node(name, parent).AddComponent(type);
			if (depth > 0 && type.Assembly != typeof(GameObject).Assembly)
				Fill(made, depth - 1);
			return made;
		}
		UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
		asset.name = name;
		return asset;
	}
}
