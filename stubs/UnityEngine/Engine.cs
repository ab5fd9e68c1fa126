// Stand-in for the Unity engine (not Unity's code): the player loop (Engine), messages, coroutines, scenes, Time, Application, Screen, Debug, Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	// The driver the player uses: scenes, frames and typed input.
	public static class Engine
	{
		public static float frameStep = 1f / 30f;
		// While true, every new GameObject is a prefab asset (no scene, no messages).
		public static bool prefabMode;
		// Exceptions thrown by game code inside messages and coroutines (logged, as Unity does).
		public static readonly List<Exception> exceptions = new List<Exception>();

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_pending = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int s_deferDepth;
		static string s_pendingScene;
		internal static string s_sceneName = "";

		// ---- scenes ----

		public static void RegisterScene(string name, Action build)
		{
			s_scenes[name] = build;
		}

		// Loads a scene now (SceneManager.LoadScene waits for the end of the frame).
		public static void LoadScene(string name)
		{
			if (!s_scenes.TryGetValue(name, out Action build)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			foreach (GameObject go in SceneObjects())
				if (go.m_transform.m_parent == null && !go.m_keep)
					DestroyNow(go);
			s_sceneName = name;
			Defer(build);
			Canvas.LayoutAll();
		}

		internal static void RequestScene(string name) { s_pendingScene = name; }

		// Runs an action with Awake/OnEnable held back, then sends them in creation order.
		internal static void Defer(Action action)
		{
			s_deferDepth++;
			try {
				action();
			} finally {
				s_deferDepth--;
			}
			if (s_deferDepth > 0)
				return;
			while (s_pending.Count > 0) {
				MonoBehaviour[] list = s_pending.ToArray();
				s_pending.Clear();
				foreach (MonoBehaviour b in list)
					b.m_pending = false;
				foreach (MonoBehaviour b in list)
					Activate(b);
			}
		}

		// ---- the frame ----

		public static void Frame()
		{
			Time.Advance(frameStep);
			Canvas.LayoutAll();
			foreach (MonoBehaviour b in Behaviours())
				if (Object.Alive(b) && b.m_onEnabled && !b.m_started)
					RunStart(b);
			Pass("Update");
			RunCoroutines();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					for (int i = 0; i < go.m_components.Count; i++)
						if (!(go.m_components[i] is Behaviour b) || b.m_enabled)
							go.m_components[i].Tick(Time.deltaTime);
			Pass("LateUpdate");
			GUI.BeginPass();
			// Sent once per frame here; Unity calls OnGUI several times per frame, once for each
			// GUI event such as layout and repaint.
			Pass("OnGUI");
			GUI.EndPass();
			for (int i = 0; i < s_destroyQueue.Count; i++) {
				if (s_destroyQueue[i].Value <= Time.time + 1e-5f) {
					Object obj = s_destroyQueue[i].Key;
					s_destroyQueue.RemoveAt(i--);
					DestroyNow(obj);
				}
			}
			if (s_pendingScene != null) {
				string name = s_pendingScene;
				s_pendingScene = null;
				LoadScene(name);
			}
			Input.EndFrame();
		}

		// Frames until that many unscaled seconds have passed.
		public static void Wait(float seconds)
		{
			double end = Time.s_unscaledTime + seconds - 1e-4;
			while (Time.s_unscaledTime < end)
				Frame();
		}

		static void Pass(string message)
		{
			foreach (MonoBehaviour b in Behaviours()) {
				if (!Object.Alive(b) || !b.m_onEnabled)
					continue;
				if (!b.m_started)
					RunStart(b);
				if (Object.Alive(b) && b.m_onEnabled)
					Send(b, message, null);
			}
		}

		static void RunStart(MonoBehaviour b)
		{
			b.m_started = true;
			MethodInfo m = FindMethod(b.GetType(), "Start", 0);
			if (m != null && Invoke(b, m, null) is IEnumerator routine)
				StartCoroutine(b, routine);
		}

		// ---- typed input ----

		// Presses the button on the active object of that name, else clicks an OnGUI button with that label.
		public static bool Click(string name)
		{
			// The first active object of that name whose button (on it or a parent) takes a click.
			foreach (GameObject go in SceneObjects()) {
				Button button = go.name == name && go.activeInHierarchy ? go.GetComponentInParent<Button>() : null;
				if (button != null && button.isActiveAndEnabled && button.interactable) {
					try {
						button.onClick.Invoke();
					} catch (Exception e) {
						Debug.LogException(e);
					}
					return true;
				}
			}
			GUI.s_click = name;
			return GUI.s_lastShown.Contains("GUI Button " + name);
		}

		public static List<string> Show()
		{
			List<string> lines = new List<string> { "Scene " + s_sceneName };
			void Walk(Transform t)
			{
				GameObject go = t.m_gameObject;
				if (!go.m_activeSelf)
					return;
				foreach (Component c in go.m_components) {
					if (c is Text text && text.enabled)
						lines.Add("Text " + go.name + ": " + text.text);
					else if (c is Image image && image.enabled && image.sprite != null) {
						Vector3 p = t.position;
						string material = image.m_Material != null ? " [" + image.m_Material.name + "]" : "";
						lines.Add("Image " + go.name + " " + image.sprite.name + " (" + Num(p.x) + ", " + Num(p.y) + ")" + material);
					}
				}
				foreach (Transform child in t.m_children.ToArray())
					Walk(child);
			}
			foreach (GameObject go in SceneObjects())
				if (go.m_transform.m_parent == null)
					Walk(go.m_transform);
			lines.AddRange(GUI.s_lastShown);
			return lines;
		}

		static string Num(float f) => f.ToString("0.###", CultureInfo.InvariantCulture);

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Object.Alive(b) && b.m_awoken && b.gameObject.activeInHierarchy) {
					Send(b, "OnApplicationFocus", new object[] { !paused });
					Send(b, "OnApplicationPause", new object[] { paused });
				}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Object.Alive(b) && b.m_awoken)
					Send(b, "OnApplicationQuit", null);
		}

		// A new active object named after the type, with that component (as dropping a script in the editor).
		public static Component AddComponent(string typeName)
		{
			Type t = PrefabLoader.ComponentType(typeName);
			if (t != null)
				return new GameObject(t.Name).AddComponent(t);
			Debug.LogError("No component type " + typeName);
			return null;
		}

		// Forgets every object, scene, coroutine, time, input and GUI state (for tests).
		public static void Reset()
		{
			foreach (GameObject go in s_objects) {
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
			}
			s_objects.Clear();
			s_behaviours.Clear();
			Changed();
			s_pending.Clear();
			s_coroutines.Clear();
			s_destroyQueue.Clear();
			s_scenes.Clear();
			s_deferDepth = 0;
			s_pendingScene = null;
			s_sceneName = "";
			prefabMode = false;
			exceptions.Clear();
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Resources.Reset();
			Screen.SetResolution(1080, 1920, true);
		}

		// ---- object lists ----

		static bool s_dirty;
		static int s_version, s_cachedVersion = -1;
		static GameObject[] s_sceneCache;
		static MonoBehaviour[] s_behaviourCache;

		// Something was made, destroyed or moved: the cached lists are rebuilt on next use.
		internal static void Changed() { s_version++; }

		internal static GameObject[] SceneObjects()
		{
			Refresh();
			return s_sceneCache;
		}

		static MonoBehaviour[] Behaviours()
		{
			Refresh();
			return s_behaviourCache;
		}

		static void Refresh()
		{
			if (s_dirty) {
				s_objects.RemoveAll(go => go.m_destroyed);
				s_behaviours.RemoveAll(b => b.m_destroyed);
				s_dirty = false;
			}
			if (s_cachedVersion == s_version)
				return;
			s_sceneCache = s_objects.Where(go => !go.isPrefabAsset).ToArray();
			s_behaviourCache = s_behaviours.ToArray();
			s_cachedVersion = s_version;
		}

		internal static int RootIndex(Transform t)
		{
			int i = 0;
			foreach (GameObject go in SceneObjects()) {
				if (go.m_transform == t)
					return i;
				if (go.m_transform.m_parent == null)
					i++;
			}
			return 0;
		}

		// ---- lifecycle ----

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour b))
				return;
			s_behaviours.Add(b);
			Changed();
			if (s_deferDepth > 0) {
				b.m_pending = true;
				s_pending.Add(b);
			} else
				Activate(b);
		}

		// Awake (once) and OnEnable when the behaviour is on an active object.
		static void Activate(MonoBehaviour b)
		{
			if (b.m_pending || !Object.Alive(b) || !b.gameObject.activeInHierarchy)
				return;
			if (!b.m_awoken) {
				b.m_awoken = true;
				Send(b, "Awake", null);
			}
			if (b.m_enabled && !b.m_onEnabled && Object.Alive(b) && b.gameObject.activeInHierarchy) {
				b.m_onEnabled = true;
				Send(b, "OnEnable", null);
			}
		}

		static void Deactivate(MonoBehaviour b)
		{
			if (b.m_onEnabled) {
				b.m_onEnabled = false;
				Send(b, "OnDisable", null);
			}
			StopCoroutines(c => c.m_owner == b);
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (b.m_pending || !b.m_awoken || !Object.Alive(b))
				return;
			if (b.m_enabled && !b.m_onEnabled && b.gameObject.activeInHierarchy) {
				b.m_onEnabled = true;
				Send(b, "OnEnable", null);
			} else if (!b.m_enabled && b.m_onEnabled) {
				b.m_onEnabled = false;
				Send(b, "OnDisable", null);
			}
		}

		// Makes a change that may turn objects under root on or off, then sends the messages.
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			List<GameObject> sub = root.Subtree();
			bool[] before = sub.Select(go => go.activeInHierarchy).ToArray();
			change();
			Changed();
			for (int i = 0; i < sub.Count; i++)
				if (before[i] && !sub[i].activeInHierarchy)
					foreach (Component c in sub[i].m_components.ToArray())
						if (c is MonoBehaviour b)
							Deactivate(b);
			for (int i = 0; i < sub.Count; i++)
				if (!before[i] && sub[i].activeInHierarchy)
					foreach (Component c in sub[i].m_components.ToArray())
						if (c is MonoBehaviour b)
							Activate(b);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj))
				return;
			s_dirty = true;
			Changed();
			if (obj is GameObject go) {
				List<GameObject> sub = go.Subtree();
				foreach (GameObject g in sub)
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour b)
							Deactivate(b);
				foreach (GameObject g in sub)
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour b && b.m_awoken)
							Send(b, "OnDestroy", null);
				go.m_transform.m_parent?.m_children.Remove(go.m_transform);
				go.m_transform.m_parent = null;
				foreach (GameObject g in sub) {
					g.m_destroyed = true;
					foreach (Component c in g.m_components)
						c.m_destroyed = true;
				}
			} else if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
			} else if (obj is Component c) {
				if (c is MonoBehaviour b) {
					Deactivate(b);
					if (b.m_awoken)
						Send(b, "OnDestroy", null);
				}
				c.gameObject.m_components.Remove(c);
				c.m_destroyed = true;
			} else
				obj.m_destroyed = true;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			lock (s_methods) {
				if (s_methods.TryGetValue(key, out MethodInfo found))
					return found;
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
					if (found != null)
						break;
				}
				return s_methods[key] = found;
			}
		}

		// Calls a message if the behaviour has it; exceptions are logged and the game goes on, as in Unity.
		internal static bool Send(MonoBehaviour b, string name, object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args == null ? 0 : args.Length);
			if (m == null && args != null)
				m = FindMethod(b.GetType(), name, 0);
			if (m == null)
				return false;
			Invoke(b, m, m.GetParameters().Length == 0 ? null : args);
			return true;
		}

		static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			} catch (Exception e) {
				LogException(e);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			exceptions.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = owner, m_routine = routine };
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
				if (which(co)) {
					co.m_done = true;
					s_coroutines.Remove(co);
				}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_coroutines.ToArray()) {
				if (co.m_done)
					continue;
				if (!Object.Alive(co.m_owner) || !co.m_owner.gameObject.activeInHierarchy) {
					StopCoroutines(c => c == co);
					continue;
				}
				if (co.m_waitFor != null ? !co.m_waitFor.m_done : Time.frameCount < co.m_resumeFrame || Time.time < co.m_resumeTime)
					continue;
				Step(co);
			}
		}

		// Runs the routine to its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			while (true) {
				bool more;
				try {
					more = co.m_routine.MoveNext();
				} catch (Exception e) {
					LogException(e);
					more = false;
				}
				if (co.m_done)
					return;
				if (!more) {
					co.m_done = true;
					s_coroutines.Remove(co);
					// The coroutine waiting for this one goes on at once.
					Coroutine waiter = co.m_waiter;
					if (waiter != null && !waiter.m_done && waiter.m_waitFor == co && Object.Alive(waiter.m_owner) && waiter.m_owner.gameObject.activeInHierarchy)
						Step(waiter);
					return;
				}
				object y = co.m_routine.Current;
				co.m_waitFor = null;
				co.m_resumeFrame = Time.frameCount + 1;
				co.m_resumeTime = float.NegativeInfinity;
				if (y is IEnumerator nested)
					y = StartCoroutine(co.m_owner, nested);
				if (y is Coroutine inner) {
					if (inner.m_done)
						continue;
					co.m_waitFor = inner;
					inner.m_waiter = co;
				} else if (y is WaitForSeconds w)
					co.m_resumeTime = Time.time + w.m_Seconds;
				return;
			}
		}
	}

	// ---- yield instructions ----

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal bool m_done;
		internal Coroutine m_waitFor, m_waiter;
		internal int m_resumeFrame;
		internal float m_resumeTime;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	// ---- Time ----

	public static class Time
	{
		internal static double s_time, s_unscaledTime;	// summed in double so long waits stay exact
		public static float time => (float)s_time;
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		static float s_timeScale = 1;
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = Math.Max(0, value); } }

		internal static void Advance(float step)
		{
			frameCount++;
			s_unscaledTime += step;
			// Every frame lasts exactly the given step, so deltaTime is frameStep times timeScale
			// on every frame, where Unity measures real elapsed time.
			deltaTime = step * s_timeScale;
			s_time += (double)step * s_timeScale;
		}

		internal static void Reset()
		{
			s_time = s_unscaledTime = 0;
			deltaTime = 0;
			frameCount = 0;
			s_timeScale = 1;
		}
	}

	// ---- Application, Screen, Debug ----

	public enum RuntimePlatform
	{
		WindowsPlayer = 2, Android = 11
	}

	public enum SystemLanguage
	{
		Chinese = 6, English = 10, ChineseSimplified = 40
	}

	public static class Application
	{
		/// <summary>
		/// These are fixed answers: a Windows player, never the editor, always playing and an
		/// English system, where Unity reports the actual device and run.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		/// <summary>
		/// Only stored; frames always advance by Engine.frameStep, while in Unity this setting
		/// limits the frame rate.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		/// <summary>
		/// Prints the link, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class SleepTimeout
	{
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;
		/// <summary>
		/// Only stored; nothing here dims or sleeps, where Unity applies it to the device's screen.
		/// </summary>
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		/// <summary>
		/// Stores the size and ignores fullscreen, where Unity changes the window; width and height
		/// start at 1080 by 1920 rather than at a real screen's size.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Also adds the exception to Engine.exceptions, which has no counterpart in Unity.
		/// </summary>
		public static void LogException(Exception exception) { Engine.LogException(exception); }
	}

	// ---- Resources: prefabs come from PrefabLoader (src/Resources/<name>.json) ----

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!s_loaded.TryGetValue(path, out Object asset) || !Object.Alive(asset)) {
				if (typeof(Component).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
					asset = PrefabLoader.Load(path);
				else {
					// Art is a named blank.
					asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
					asset.name = System.IO.Path.GetFileName(path);
				}
				if (asset == null)
					return null;
				s_loaded[path] = asset;
			}
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
				return go.GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
		internal static void Reset() { s_loaded.Clear(); }
	}

	// Java bridges exist only on Android; here they do nothing.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) => default;
		public T GetStatic<T>(string fieldName) => default;
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
	public delegate void AndroidJavaRunnable();
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Takes effect at the end of the frame, as in Unity.
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
