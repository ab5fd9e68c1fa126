// Stand-in for iTween, the third-party tween library: PathLength and PointOnPath follow a
// Catmull-Rom curve through the points; MoveBy and RotateBy tween the object on simulated time;
// DrawLine and DrawPath are editor gizmos and do nothing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// ---- paths ----

	// The curve from the first point to the last, percent 0..1 spread evenly over the segments.
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path == null || path.Length == 0) return Vector3.zero;
		int n = path.Length;
		if (n == 1) return path[0];
		percent = Math.Max(0f, Math.Min(1f, percent));
		int sections = n - 1;
		int i = Math.Min((int)Math.Floor(percent * sections), sections - 1);
		float u = percent * sections - i;
		// The ends are extended by mirroring their neighbour, so the curve starts and ends on them.
		Vector3 a = i > 0 ? path[i - 1] : path[0] + (path[0] - path[1]);
		Vector3 b = path[i], c = path[i + 1];
		Vector3 d = i + 2 < n ? path[i + 2] : path[n - 1] + (path[n - 1] - path[n - 2]);
		if (u <= 0) return b;
		if (u >= 1) return c;
		float u2 = u * u, u3 = u2 * u;
		return 0.5f * ((-1f * a + 3f * b - 3f * c + d) * u3 + (2f * a - 5f * b + 4f * c - d) * u2 + (c - a) * u + 2f * b);
	}

	// The length of that curve, summed over short chords.
	public static float PathLength(Vector3[] path)
	{
		if (path == null || path.Length < 2) return 0;
		int steps = path.Length * 20;
		float length = 0;
		Vector3 prev = PointOnPath(path, 0);
		for (int i = 1; i <= steps; i++) {
			Vector3 p = PointOnPath(path, i / (float)steps);
			length += Vector3.Distance(prev, p);
			prev = p;
		}
		return length;
	}

	public static void DrawLine(Vector3[] line) { }
	public static void DrawPath(Vector3[] path, Color color) { }

	// ---- tweens ----

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// Moves by "x", "y", "z" (or "amount") in world units.
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, false); }

	// Turns by "x", "y", "z" (or "amount") counted in full turns.
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_rotate = rotate;
		Vector3 amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero;
		amount = new Vector3(Number(args, "x", amount.x), Number(args, "y", amount.y), Number(args, "z", amount.z));
		tween.m_amount = rotate ? amount * 360f : amount;
		tween.m_time = Number(args, "time", 1f);
		tween.m_delay = Number(args, "delay", 0f);
		tween.m_easeType = args.ContainsKey("easeType") ? args["easeType"].ToString() : "linear";
		tween.m_loopType = args.ContainsKey("loopType") ? args["loopType"].ToString() : "none";
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	bool m_rotate;
	Vector3 m_amount;
	float m_time, m_delay;
	string m_easeType, m_loopType;
	float m_elapsed;
	bool m_started;
	Vector3 m_startAngles;
	float m_applied;		// eased fraction already applied

	void Update()
	{
		float dt = Time.deltaTime;
		if (m_delay > 0) {
			m_delay -= dt;
			if (m_delay > 0) return;
			dt = -m_delay;
		}
		if (!m_started) {
			m_started = true;
			m_startAngles = transform.localEulerAngles;
		}
		m_elapsed += dt;

		float f;
		bool done = false;
		if (m_time <= 0) {
			f = 1;
			done = true;
		} else {
			float cycles = m_elapsed / m_time;
			int cycle = (int)Math.Floor(cycles);
			float frac = cycles - cycle;
			if (m_loopType == "pingPong")
				f = cycle % 2 == 0 ? frac : 1 - frac;
			else if (m_loopType == "loop")
				f = frac;
			else {
				f = Math.Min(cycles, 1f);
				done = cycles >= 1;
			}
		}
		Apply(Ease(m_easeType, f));
		if (done) Destroy(this);
	}

	void Apply(float eased)
	{
		if (m_rotate) {
			// Set from the starting angles, so repeated turns do not drift through euler round trips.
			transform.localEulerAngles = m_startAngles + m_amount * eased;
		} else {
			// Moved by the change only, so other moves of the object during the tween are kept.
			transform.position = transform.position + m_amount * (eased - m_applied);
		}
		m_applied = eased;
	}

	static float Ease(string type, float t)
	{
		if (t <= 0) return 0;
		if (t >= 1) return 1;
		switch (type) {
		case "easeInOutExpo":
			return t < 0.5f ? 0.5f * (float)Math.Pow(2, 10 * (2 * t - 1)) : 0.5f * (2 - (float)Math.Pow(2, -10 * (2 * t - 1)));
		case "easeInOutBack":
			const float s = 1.70158f * 1.525f;
			float t2 = 2 * t;
			if (t2 < 1) return 0.5f * (t2 * t2 * ((s + 1) * t2 - s));
			t2 -= 2;
			return 0.5f * (t2 * t2 * ((s + 1) * t2 + s) + 2);
		default:
			return t;
		}
	}
}
