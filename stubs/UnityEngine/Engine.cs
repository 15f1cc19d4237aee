// Stand-in for the engine's player loop (UnityEngine). A plain host, no rendering: frames of
// 0.02 s run Start, FixedUpdate, the physics step, mouse events, Update, Invoke timers,
// coroutines and LateUpdate on the scripts of active objects; scenes are built by the builders the
// host registers. The public members below are the host API used by example/ and tests/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		static int building;
		static bool inFrame;
		static string pendingScene;
		static GameObject mouseTarget;
		internal static double now;

		/// <summary>Exceptions thrown by scripts, logged as the engine logs them; the frame goes on.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static string ActiveScene { get; private set; } = "";
		public static IReadOnlyList<GameObject> Objects => objects;

		// ---------------------------------------------------------------- host API

		public static void Register(string scene, Action builder) => builders[scene] = builder;
		public static bool HasScene(string scene) => builders.ContainsKey(scene);

		/// <summary>Runs a builder as a scene load does: Awake and OnEnable wait until it returns.</summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) foreach (GameObject g in objects.ToArray()) RefreshObject(g);
		}

		public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }
		public static void RunSeconds(float seconds) => RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4));

		/// <summary>Loads a scene at once (a script's LoadScene waits for the end of its frame).</summary>
		public static void LoadScene(string name)
		{
			if (!builders.TryGetValue(name, out Action builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
			destroys.RemoveAll(d => d.Key.destroyed);
			if (!sceneIndex.ContainsKey(name)) sceneIndex[name] = sceneIndex.Count;
			ActiveScene = name;
			Build(builder);
		}

		public static void SetMouse(float x, float y) => Input.mouse = new Vector3(x, y, 0);
		public static void MouseButton(int button, bool down)
		{
			if (Input.held[button] == down) return;
			Input.held[button] = down;
			if (down) Input.downNext[button] = true; else Input.upNext[button] = true;
		}
		public static void SetTouch(Vector2 position, Vector2 delta, TouchPhase phase) =>
			Input.touchList = new[] { new Touch { position = position, deltaPosition = delta, phase = phase } };
		/// <summary>The key counts as pressed during the next frame.</summary>
		public static void PressKey(KeyCode key) => Input.keysNext.Add(key);
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		/// <summary>Drops every object, timer, record and input, as a fresh start of the game.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear(); sceneIndex.Clear(); Errors.Clear();
			building = 0; inFrame = false; pendingScene = null; mouseTarget = null; ActiveScene = "";
			now = 0; Time.Reset(); Input.Reset(); Physics.Reset(); PlayerPrefs.DeleteAll(); Random.InitState(0);
			SetScreen(1280, 720); Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Debug.LastLine = new Vector3[0];
			UnityEngine.Advertisements.Advertisement.Reset();
			NativePhone.Reset();
		}

		// ---------------------------------------------------------------- the frame

		public static void Frame()
		{
			inFrame = true;
			float dt = FrameTime * Time.timeScale;
			now += dt;
			Time.BeginFrame(dt);
			Input.BeginFrame();

			foreach (MonoBehaviour mb in LiveScripts())
				if (mb.live && !mb.started) { mb.started = true; StartResult(mb, Call(mb, "Start", null, false)); }
			// One FixedUpdate pass and one physics step run per frame. The engine runs fixed steps
			// on their own clock, from none to several in a frame.
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour mb in LiveScripts()) if (mb.live && mb.started) Call(mb, "FixedUpdate", null, false);
				Physics.Step(dt);
			}
			MouseEvents();
			foreach (MonoBehaviour mb in LiveScripts()) if (mb.live && mb.started) Call(mb, "Update", null, false);
			RunInvokes();
			RunRoutines();
			foreach (MonoBehaviour mb in LiveScripts()) if (mb.live && mb.started) Call(mb, "LateUpdate", null, false);

			Input.EndFrame();
			for (int i = 0; i < destroys.Count; i++)
				if (destroys[i].Value <= now + 1e-6) { Object o = destroys[i].Key; destroys.RemoveAt(i--); DestroyNow(o); }
			inFrame = false;
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
		}

		static void StartResult(MonoBehaviour mb, object result)
		{
			if (result is IEnumerator e) StartRoutine(mb, e);
		}

		static List<MonoBehaviour> LiveScripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				foreach (Component c in g.components)
					if (c is MonoBehaviour mb && mb.live) list.Add(mb);
			return list;
		}

		/// <summary>
		/// Only the left button's OnMouseDown, OnMouseDrag and OnMouseUp are sent, aimed through
		/// Camera.main at the first hit. The engine also sends OnMouseEnter, OnMouseOver,
		/// OnMouseExit and OnMouseUpAsButton.
		/// </summary>
		static void MouseEvents()
		{
			if (Input.GetMouseButtonDown(0))
			{
				Camera cam = Camera.main;
				mouseTarget = null;
				if (cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
				{
					mouseTarget = hit.collider.gameObject;
					SendLive(mouseTarget, "OnMouseDown");
				}
			}
			else if (Input.GetMouseButton(0) && mouseTarget) SendLive(mouseTarget, "OnMouseDrag");
			if (Input.GetMouseButtonUp(0) && mouseTarget) { SendLive(mouseTarget, "OnMouseUp"); mouseTarget = null; }
		}

		static void SendLive(GameObject g, string method)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && mb.live) Call(mb, method, null, false);
		}

		// ---------------------------------------------------------------- life cycle

		/// <summary>Brings a script to the state its object asks for: Awake once the object is
		/// active (outside a build), OnEnable/OnDisable as it goes live or stops.</summary>
		internal static void Refresh(MonoBehaviour mb)
		{
			bool active = !mb.destroyed && mb.go.activeInHierarchy;
			if (active && !mb.awoken && building == 0)
			{
				mb.awoken = true;
				Call(mb, "Awake", null, false);
			}
			bool live = active && mb.awoken && mb.enabled && !mb.destroyed;
			if (live && !mb.live) { mb.live = true; Call(mb, "OnEnable", null, false); }
			else if (!live && mb.live) { mb.live = false; Call(mb, "OnDisable", null, false); }
		}

		static void RefreshObject(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
		}

		internal static void ActivationChanged(GameObject g)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(g, tree);
			foreach (GameObject o in tree) RefreshObject(o);
			foreach (Coroutine r in routines) if (!r.owner.go.activeInHierarchy) r.done = true;
		}

		static void Collect(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform t in g.transform.children.ToArray()) Collect(t.gameObject, into);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			destroys.Add(new KeyValuePair<Object, double>(obj, now + delay));
		}

		/// <summary>
		/// A Transform passed on its own is skipped without a message, where the engine logs an
		/// error that the Transform can't be destroyed.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(g, tree);
				foreach (GameObject o in tree)
					foreach (Component c in o.components.ToArray()) DestroyComponent(c);
				foreach (GameObject o in tree) { o.destroyed = true; objects.Remove(o); }
				g.transform.parent?.children.Remove(g.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				DestroyComponent(c);
				c.go.components.Remove(c);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.live) { mb.live = false; Call(mb, "OnDisable", null, false); }
				if (mb.awoken) Call(mb, "OnDestroy", null, false);
				invokes.RemoveAll(i => i.owner == mb);
				foreach (Coroutine r in routines) if (r.owner == mb) r.done = true;
			}
			c.destroyed = true;
		}

		internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			building++;
			try
			{
				copy = CloneTree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { building--; }
			if (building == 0) { List<GameObject> tree = new List<GameObject>(); Collect(copy, tree); foreach (GameObject o in tree) RefreshObject(o); }
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(g.name) { tag = g.tag, layer = g.layer };
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			copy.transform.localScale = g.transform.localScale;
			if (!g.activeSelf) copy.SetActive(false);
			foreach (Component c in g.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)c.CloneShallow();
				if (cc is MonoBehaviour mb) { mb.awoken = mb.started = mb.live = false; }
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in g.transform.children.ToArray())
				CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object o && map.TryGetValue(o, out Object m))
						f.SetValue(c, m);
		}

		internal static void RequestScene(string name)
		{
			if (inFrame) pendingScene = name; else LoadScene(name);
		}

		internal static int SceneIndex(string name) => sceneIndex.TryGetValue(name, out int i) ? i : -1;
		internal static string SceneName(int index)
		{
			foreach (KeyValuePair<string, int> p in sceneIndex) if (p.Value == index) return p.Key;
			return null;
		}

		// ---------------------------------------------------------------- calls by name

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
			return methodCache[key] = list.ToArray();
		}

		internal static bool HasMethod(MonoBehaviour mb, string name) => Methods(mb.GetType(), name).Length > 0;

		/// <summary>Calls a method by name, private or public, on the class or its bases. A script's
		/// exception is logged, as the engine logs it, and the caller goes on.</summary>
		internal static object Call(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? ms[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(value, hasValue, ps[0]) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); return null; }
			catch (ArgumentException ex) { LogException(ex); return null; }
		}

		static object Convert(object value, bool hasValue, ParameterInfo p)
		{
			Type t = p.ParameterType;
			if (!hasValue || value == null)
				return p.HasDefaultValue ? p.DefaultValue : t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(value)) return value;
			if (t == typeof(string)) return System.Convert.ToString(value, CultureInfo.InvariantCulture);
			if (t.IsEnum) return value is string s ? Enum.Parse(t, s) : Enum.ToObject(t, value);
			return System.Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
		}

		internal static void LogException(Exception ex)
		{
			string text = ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace;
			Errors.Add(text);
			Console.WriteLine(text);
		}

		/// <summary>SendMessage: every script of an active object that has the method.</summary>
		internal static void Send(GameObject g, string method, object value)
		{
			int count = 0;
			if (!g.destroyed && g.activeInHierarchy)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && HasMethod(mb, method)) { Call(mb, method, value, value != null); count++; }
			if (count == 0) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>Sends a physics message to the awake scripts of an active object, enabled or not.</summary>
		internal static void SendPhysics(GameObject g, string method, object value)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, method, value, true);
		}

		// ---------------------------------------------------------------- Invoke and coroutines

		internal sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeat;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
			invokes.Add(new Invocation { owner = owner, method = method, due = now + time, repeat = repeat });

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				for (int n = 0; n < 100 && inv.due <= now + 1e-6 && invokes.Contains(inv); n++)
				{
					if (inv.owner.destroyed) { invokes.Remove(inv); break; }
					if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
					Call(inv.owner, inv.method, null, false);
					if (inv.repeat <= 0) break;
				}
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
		{
			if (e == null) return null;
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine r = new Coroutine { owner = owner };
			r.stack.Push(e);
			routines.Add(r);
			Step(r);
			return r;
		}

		static void Step(Coroutine r)
		{
			while (!r.done)
			{
				IEnumerator top = r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { LogException(ex); r.done = true; return; }
				if (!moved)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) r.done = true;
					continue;
				}
				object y = top.Current;
				r.resumeFrame = Time.frameCount + 1;
				r.waitUntil = 0;
				if (y is WaitForSeconds w) { r.waitUntil = now + w.seconds; return; }
				if (y is IEnumerator sub) { r.stack.Push(sub); continue; }
				if (y is Coroutine c) { r.waitingOn = c; return; }
				return;
			}
		}

		static void RunRoutines()
		{
			foreach (Coroutine r in routines.ToArray())
			{
				if (r.done) continue;
				if (r.owner.destroyed || !r.owner.go.activeInHierarchy) { r.done = true; continue; }
				if (r.waitingOn != null) { if (!r.waitingOn.done) continue; r.waitingOn = null; }
				if (Time.frameCount >= r.resumeFrame && now + 1e-6 >= r.waitUntil) Step(r);
			}
			routines.RemoveAll(r => r.done);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal int resumeFrame;
		internal double waitUntil;
		internal Coroutine waitingOn;
		internal bool done;
	}
}
