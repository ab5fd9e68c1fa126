// Stand-in for the Unity engine (not Unity's code): 2D colliders and the Physics2D queries (casts against circles and boxes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal Vector2 WorldCenter => transform.TransformPoint(offset);

		// Sweeps a circle from o along the unit direction d; t is the distance travelled to first contact.
		internal virtual bool Cast(Vector2 o, Vector2 d, float r, out float t, out Vector2 point)
		{
			t = 0;
			point = Vector2.zero;
			return false;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }

		internal override bool Cast(Vector2 o, Vector2 d, float r, out float t, out Vector2 point)
		{
			Vector2 c = WorldCenter;
			float R = WorldRadius;
			point = Vector2.zero;
			if (!Physics2D.RayCircle(o, d, c, r + R, out t))
				return false;
			Vector2 centroid = o + d * t;
			Vector2 normal = (centroid - c).sqrMagnitude > 1e-12f ? (centroid - c).normalized : -d;
			point = c + normal * R;
			return true;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override bool Cast(Vector2 o, Vector2 d, float r, out float t, out Vector2 point)
		{
			Vector3 s = transform.lossyScale;
			Vector2 h = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
			Vector2 c = WorldCenter;
			// Into the box's frame (rotation about z).
			Quaternion rot = transform.rotation, inv = Quaternion.Inverse(rot);
			Vector2 lo = inv * (Vector3)(o - c), ld = inv * (Vector3)d;
			point = Vector2.zero;
			if (!CastBox(lo, ld, r, h, out t))
				return false;
			Vector2 centroid = lo + ld * t;
			Vector2 closest = new Vector2(Mathf.Clamp(centroid.x, -h.x, h.x), Mathf.Clamp(centroid.y, -h.y, h.y));
			point = c + (Vector2)(rot * (Vector3)closest);
			return true;
		}

		// The moving circle against the box grown by r with rounded corners.
		static bool CastBox(Vector2 o, Vector2 d, float r, Vector2 h, out float t)
		{
			t = 0;
			float dx = Math.Max(Math.Abs(o.x) - h.x, 0), dy = Math.Max(Math.Abs(o.y) - h.y, 0);
			if (dx * dx + dy * dy <= r * r)
				return true;
			float tmin = 0, tmax = float.PositiveInfinity;
			for (int i = 0; i < 2; i++) {
				float e = h[i] + r;
				if (Math.Abs(d[i]) < 1e-9f) {
					if (Math.Abs(o[i]) > e)
						return false;
					continue;
				}
				float t1 = (-e - o[i]) / d[i], t2 = (e - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax)
					return false;
			}
			Vector2 p = o + d * tmin;
			if (Math.Abs(p.x) > h.x && Math.Abs(p.y) > h.y)
				return Physics2D.RayCircle(o, d, new Vector2(Math.Sign(p.x) * h.x, Math.Sign(p.y) * h.y), r, out t);
			t = tmin;
			return true;
		}
	}

	/// <summary>
	/// Unlike Unity's RaycastHit2D, this stub has no implicit conversion to bool and no normal,
	/// centroid or fraction. A miss, as CircleCast returns it, is the default value, whose collider
	/// is null.
	/// </summary>
	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public float distance { get; set; }
	}

	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public static bool queriesStartInColliders = true;
		public static bool queriesHitTriggers = true;

		/// <summary>
		/// Unity's CircleCast also takes minDepth and maxDepth to filter colliders by z; this stub
		/// has no such parameters and checks colliders at any depth.
		/// </summary>
		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] all = CircleCastAll(origin, radius, direction, distance, layerMask);
			return all.Length > 0 ? all[0] : default;
		}

		// Every enabled collider on an active object the circle meets, nearest first.
		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector2 d = direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders(layerMask)) {
				if (!c.Cast(origin, d, radius, out float t, out Vector2 point) || t > distance)
					continue;
				if (t == 0 && !queriesStartInColliders)
					continue;
				hits.Add(new RaycastHit2D {
					collider = c, point = point, distance = t
				});
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static IEnumerable<Collider2D> Colliders(int layerMask)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
					foreach (Component c in go.m_components)
						if (c is Collider2D col && col.enabled && (queriesHitTriggers || !col.isTrigger))
							yield return col;
		}

		// Distance along the unit direction d from o to a circle (0 when o starts inside it).
		internal static bool RayCircle(Vector2 o, Vector2 d, Vector2 c, float r, out float t)
		{
			t = 0;
			Vector2 m = o - c;
			float cc = Vector2.Dot(m, m) - r * r;
			if (cc <= 0)
				return true;
			float b = Vector2.Dot(m, d);
			if (b >= 0)
				return false;
			float disc = b * b - cc;
			if (disc < 0)
				return false;
			t = -b - (float)Math.Sqrt(disc);
			return true;
		}
	}
}
