// Stand-in for the Unity engine (not Unity's code): Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Positions, rotations and scales are kept locally and combined up the parent chain on each
	/// read. SetParent by default keeps the world pose by saving it before the move and setting it
	/// back after.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;
		internal Vector3? m_euler;		// the local euler angles last set, kept as Unity's inspector keeps them
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		internal virtual void CopyTransform(Transform src)
		{
			m_localPosition = src.m_localPosition;
			m_localRotation = src.m_localRotation;
			m_localScale = src.m_localScale;
			m_euler = src.m_euler;
		}

		// ---- local values ----
		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; m_euler = null; } }
		public Vector3 localEulerAngles
		{
			get { return m_euler ?? m_localRotation.eulerAngles; }
			set
			{
				m_localRotation = Quaternion.Euler(value);
				m_euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
			}
		}
		static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }

		// ---- world values ----
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent == null ? v : m_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			return Unscale(Quaternion.Inverse(m_localRotation) * (v - m_localPosition), m_localScale);
		}
		public Vector3 TransformVector(Vector3 v)
		{
			Vector3 w = m_localRotation * Vector3.Scale(m_localScale, v);
			return m_parent == null ? w : m_parent.TransformVector(w);
		}
		static Vector3 Unscale(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

		// ---- hierarchy ----
		public Transform parent { get { return m_parent; } set { SetParent(value); } }
		public int childCount => m_children.Count;
		public Transform GetChild(int index) => m_children[index];
		public int GetSiblingIndex() => m_parent == null ? Engine.RootIndex(this) : m_parent.m_children.IndexOf(this);
		/// <summary>
		/// On a root transform this does nothing in this stub, unlike Unity, which reorders the
		/// object among the scene's roots.
		/// </summary>
		public void SetSiblingIndex(int index)
		{
			if (m_parent == null)
				return;
			List<Transform> list = m_parent.m_children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}
		public bool IsChildOf(Transform parent) { for (Transform t = this; t != null; t = t.m_parent) if (t == parent) return true; return false; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == m_parent)
				return;
			if (p != null && p.IsChildOf(this)) {
				Debug.LogError("Cannot make a transform a child of itself or of its own children.");
				return;
			}
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			Vector3? euler = m_parent == null ? m_euler : null;
			Engine.ChangeHierarchy(m_gameObject, () => {
				m_parent?.m_children.Remove(this);
				m_parent = p;
				p?.m_children.Add(this);
			});
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				if (p == null && euler != null)
					m_euler = euler;
				localScale = p == null ? scale : Unscale(scale, p.lossyScale);
			}
		}

		// A path of names below this transform, like "a/b".
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (c.name == part) {
						next = c;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
	}

	// Position in the parent is the local position; the rect follows sizeDelta, anchors and pivot.
	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);

		internal override void CopyTransform(Transform src)
		{
			base.CopyTransform(src);
			if (src is RectTransform r) {
				anchorMin = r.anchorMin;
				anchorMax = r.anchorMax;
				pivot = r.pivot;
				sizeDelta = r.sizeDelta;
			}
		}

		// Stretching anchors add the parent's size between them, as in Unity.
		public Rect rect
		{
			get
			{
				Vector2 size = sizeDelta;
				if (m_parent is RectTransform p)
					size += Vector2.Scale(anchorMax - anchorMin, p.rect.size);
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
