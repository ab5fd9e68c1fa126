// Stand-in for the Unity engine (not Unity's code): art assets as named blanks, renderers, camera, audio, Animation and Animator.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Art assets here carry only names and sizes, and renderers keep their settings without
	/// drawing anything. Camera, audio and animation run on the time passed to Tick, so sounds and
	/// clips end after their length with nothing heard or moved.
	/// </summary>
	public enum FilterMode { Bilinear = 1 }
	public enum TextureWrapMode { Repeat }
	public enum TextAnchor { LowerCenter = 7 }
	public enum WrapMode { Once = 1, Default = 0 }

	// ---- assets ----

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		Color[] Pixels => m_pixels ?? (m_pixels = new Color[width * height]);
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color; }
		/// <summary>
		/// Apply does nothing in this stub, unlike Unity, which uploads the set pixels to the
		/// graphics card; pixels set here are kept but never drawn.
		/// </summary>
		public void Apply() { }
	}

	public class Sprite : Object
	{
		Texture2D m_texture;
		// A blank sprite has a blank texture of its name, as every Unity sprite has a texture.
		public Texture2D texture { get { return m_texture ?? (m_texture = new Texture2D((int)rect.width, (int)rect.height) { name = name }); } set { m_texture = value; } }
		public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			return new Sprite {
				texture = texture, rect = rect, name = texture != null ? texture.name : ""
			};
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a shader here, made on first request and kept per name, unlike Unity,
		/// which returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!s_shaders.TryGetValue(name, out Shader shader) || !Alive(shader))
				s_shaders[name] = shader = new Shader { name = name };
			return shader;
		}
	}

	// Keeps the shader and every property set on it.
	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
			foreach (var kv in source.m_props)
				m_props[kv.Key] = kv.Value;
		}

		T Get<T>(string key, T fallback) => m_props.TryGetValue(key, out object v) && v is T t ? t : fallback;
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void SetTextureOffset(string name, Vector2 value) { m_props[name + "_ST_offset"] = value; }
		public Vector2 GetTextureOffset(string name) => Get(name + "_ST_offset", Vector2.zero);
		public void SetTextureScale(string name, Vector2 value) { m_props[name + "_ST_scale"] = value; }
		public Vector2 GetTextureScale(string name) => Get(name + "_ST_scale", Vector2.one);
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	// ---- renderers ----

	public class Renderer : Component
	{
		Material m_shared = new Material { name = "Default-Material" };	// art is a blank
		bool m_instanced;
		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; m_instanced = false; } }
		// Reading material gives this renderer its own copy, as in Unity.
		public Material material
		{
			get
			{
				if (!m_instanced && m_shared != null) {
					m_shared = new Material(m_shared) { name = m_shared.name + " (Instance)" };
					m_instanced = true;
				}
				return m_shared;
			}
			set { m_shared = value; m_instanced = true; }
		}
	}

	public class LineRenderer : Renderer
	{
		List<Vector3> m_positions = new List<Vector3>();
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public int positionCount
		{
			get { return m_positions.Count; }
			set { while (m_positions.Count < value) m_positions.Add(Vector3.zero); if (m_positions.Count > value) m_positions.RemoveRange(value, m_positions.Count - value); }
		}
		public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
	}

	public class TrailRenderer : Renderer
	{
		/// <summary>
		/// Clear does nothing in this stub, as the trail keeps no points.
		/// </summary>
		public void Clear() { }
	}

	// Particles given to SetParticles are kept as they are.
	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
		}

		Particle[] m_particles = new Particle[0];

		public int particleCount => m_particles.Length;

		public void Play(bool withChildren = true) { }
		/// <summary>
		/// Stop here removes every particle at once, unlike Unity, whose default stop only ends
		/// emission and lets live particles run out; Play emits nothing.
		/// </summary>
		public void Stop(bool withChildren = true) { ForAll(withChildren, p => p.m_particles = new Particle[0]); }
		public void Clear(bool withChildren = true) { ForAll(withChildren, p => p.m_particles = new Particle[0]); }
		public void SetParticles(Particle[] particles, int size) { m_particles = particles.Take(size).ToArray(); }

		void ForAll(bool withChildren, Action<ParticleSystem> act)
		{
			if (!withChildren)
				act(this);
			else
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
					act(p);
		}
	}

	// ---- camera ----

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60, depth;
		public int cullingMask = -1;

		// Enabled cameras on active objects, by depth.
		public static Camera[] allCameras => Engine.SceneObjects().Where(go => go.activeInHierarchy)
			.SelectMany(go => go.GetComponents<Camera>()).Where(c => c.enabled).OrderBy(c => c.depth).ToArray();

		public float aspect => (float)Screen.width / Screen.height;

		// Half the view's height at a distance along the view.
		float HalfHeight(float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hh = HalfHeight(v.z);
			Vector3 local = new Vector3((v.x * 2 - 1) * hh * aspect, (v.y * 2 - 1) * hh, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
	}

	// ---- audio ----

	// Plays for the clip's length in scaled time (or until stopped when looping).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool loop;
		bool m_playing;
		float m_time;

		public bool isPlaying => m_playing;

		public void Play() { m_playing = clip != null; m_time = 0; }
		/// <summary>
		/// PlayOneShot ignores its clip and volume in this stub and changes neither isPlaying nor
		/// the playing time, so nothing is played.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
		public void Stop() { m_playing = false; m_time = 0; }

		internal override void Tick(float deltaTime)
		{
			if (!m_playing)
				return;
			m_time += deltaTime * Math.Abs(pitch);
			if (clip == null || (!loop && m_time >= clip.length))
				Stop();
			else if (loop && clip.length > 0)
				m_time %= clip.length;
		}
	}

	// ---- legacy Animation: clips play for their length ----

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1;
		public WrapMode wrapMode { get; set; }
		public float length => clip != null ? clip.length : 0;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		List<AnimationState> m_states = new List<AnimationState>();

		public bool isPlaying => m_states.Any(s => s.enabled);
		public AnimationState this[string name] => m_states.FirstOrDefault(s => s.name == name) ?? AddDefault(name);

		AnimationState AddDefault(string name) => clip != null && clip.name == name ? AddState(clip, name) : null;
		AnimationState AddState(AnimationClip c, string name)
		{
			m_states.RemoveAll(s => s.name == name);
			AnimationState state = new AnimationState { clip = c, name = name, wrapMode = c.wrapMode };
			m_states.Add(state);
			return state;
		}

		public void AddClip(AnimationClip clip, string newName) { if (clip != null) AddState(clip, newName); }

		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) {
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in m_states)
				if (s != state)
					s.enabled = false;
			state.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in m_states) { s.enabled = false; s.time = 0; } }
		public IEnumerator GetEnumerator() => m_states.ToArray().GetEnumerator();

		internal override void Tick(float deltaTime)
		{
			foreach (AnimationState s in m_states) {
				if (!s.enabled)
					continue;
				s.time += deltaTime * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if ((s.speed < 0 ? s.time <= 0 : s.time >= s.length) && (mode == WrapMode.Once || mode == WrapMode.Default)) {
					s.enabled = false;
					s.time = 0;
				}
			}
		}
	}

	// ---- Animator: keeps its parameters; no controller, so no state is ever current ----

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; }
		public bool IsName(string name) => false;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

		public bool GetBool(string name) => m_bools.TryGetValue(name, out bool v) && v;
		public void SetBool(string name, bool value) { m_bools[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
	}
}
