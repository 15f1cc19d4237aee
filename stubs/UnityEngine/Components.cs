// Stand-in for the engine's services and plain components (UnityEngine): Camera projection,
// Screen, Time, Input, PlayerPrefs (in memory), Debug (standard output), Application, and
// state-only renderers, animator, audio and assets. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (!g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
					{
						Camera c = g.GetComponent<Camera>();
						if (c && c.enabled) return c;
					}
				return null;
			}
		}

		float PixelWidth => rect.width * Screen.width;
		float PixelHeight => rect.height * Screen.height;
		public float aspect => PixelWidth / PixelHeight;

		Vector2 HalfExtent(float depth)
		{
			float h = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		/// <summary>z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = (p.x - rect.x * Screen.width) / PixelWidth * 2 - 1, ny = (p.y - rect.y * Screen.height) / PixelHeight * 2 - 1;
			Vector2 e = HalfExtent(p.z);
			return transform.position + transform.rotation * new Vector3(nx * e.x, ny * e.y, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			Vector2 e = HalfExtent(l.z);
			float nx = e.x == 0 ? 0 : l.x / e.x, ny = e.y == 0 ? 0 : l.y / e.y;
			return new Vector3((nx + 1) / 2 * PixelWidth + rect.x * Screen.width, (ny + 1) / 2 * PixelHeight + rect.y * Screen.height, l.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1));
			return new Ray(near, far - near);
		}
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Reading material with none set creates a blank Material once. The engine instead returns
		/// an instance copied from the renderer's shared material.
		/// </summary>
		public Material material { get => mat ??= new Material(); set => mat = value; }
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Animator : Behaviour
	{
		/// <summary>The last trigger set.</summary>
		public string trigger;
		/// <summary>
		/// Only the name is kept, and the next call overwrites it. No state machine runs, where the
		/// engine's animator would use the trigger for a transition.
		/// </summary>
		public void SetTrigger(string name) => trigger = name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		/// <summary>Every clip this source has played, in order.</summary>
		public List<AudioClip> played = new List<AudioClip>();

		/// <summary>
		/// Nothing is heard: the clip, null included, is only appended to played.
		/// </summary>
		public void Play()
		{
			if (!enabled || !gameObject.activeInHierarchy) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			played.Add(clip);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen starts at a fixed 1280 by 720 and changes only through Engine.SetScreen,
		/// never with a window or device.
		/// </summary>
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time => (float)Engine.now;
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		internal static void BeginFrame(float dt) { deltaTime = dt; frameCount++; }
		internal static void Reset() { deltaTime = 0; timeScale = 1; frameCount = 0; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2
	}

	/// <summary>Reads the input the host set; edges (down, up, keys) last one frame.</summary>
	public static class Input
	{
		internal static Vector3 mouse, lastMouse, mouseDelta;
		internal static bool[] held = new bool[3], down = new bool[3], up = new bool[3], downNext = new bool[3], upNext = new bool[3];
		internal static Touch[] touchList = new Touch[0];
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();

		public static Vector3 mousePosition => mouse;
		public static bool GetMouseButton(int button) => held[button];
		public static bool GetMouseButtonDown(int button) => down[button];
		public static bool GetMouseButtonUp(int button) => up[button];
		public static int touchCount => touchList.Length;
		public static Touch GetTouch(int index) => touchList[index];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		/// <summary>"Mouse X" / "Mouse Y": the mouse's move this frame; other axes read 0.</summary>
		public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseDelta.x : axisName == "Mouse Y" ? mouseDelta.y : 0;

		internal static void BeginFrame()
		{
			// The raw pixel move between frames feeds "Mouse X" and "Mouse Y" unscaled, where the
			// engine multiplies the move by each axis's sensitivity setting.
			mouseDelta = mouse - lastMouse;
			lastMouse = mouse;
			for (int i = 0; i < 3; i++) { down[i] = downNext[i]; up[i] = upNext[i]; downNext[i] = upNext[i] = false; }
			keys = keysNext;
			keysNext = new HashSet<KeyCode>();
		}
		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
			keys.Clear();
		}
		internal static void Reset()
		{
			mouse = lastMouse = mouseDelta = Vector3.zero;
			held = new bool[3]; down = new bool[3]; up = new bool[3]; downNext = new bool[3]; upNext = new bool[3];
			touchList = new Touch[0]; keys.Clear(); keysNext.Clear();
		}
	}

	/// <summary>Int, float and string records kept apart, as the engine keeps them; in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		public static void SetInt(string key, int value) { Remove(key); ints[key] = value; }
		public static void SetFloat(string key, float value) { Remove(key); floats[key] = value; }
		public static void SetString(string key, string value) { Remove(key); strings[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => ints.ContainsKey(key) || floats.ContainsKey(key) || strings.ContainsKey(key);
		public static void DeleteAll() { ints.Clear(); floats.Clear(); strings.Clear(); }
		static void Remove(string key) { ints.Remove(key); floats.Remove(key); strings.Remove(key); }

		/// <summary>Every record as "key = value", for the host's listing.</summary>
		public static List<string> Dump()
		{
			List<string> all = new List<string>();
			foreach (var p in ints) all.Add(p.Key + " = " + p.Value);
			foreach (var p in floats) all.Add(p.Key + " = " + p.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "f");
			foreach (var p in strings) all.Add(p.Key + " = \"" + p.Value + "\"");
			all.Sort(StringComparer.Ordinal);
			return all;
		}
	}

	/// <summary>Writes a line to standard output for each message.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
		/// <summary>
		/// Warnings and errors print just as Log does, with no level or stack trace, and they never
		/// reach Engine.Errors.
		/// </summary>
		public static void LogWarning(object message) => Log(message);
		public static void LogError(object message) => Log(message);
		/// <summary>The last line drawn, start and end (nothing is drawn); empty after Engine.Reset.</summary>
		public static Vector3[] LastLine = new Vector3[0];
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) => LastLine = new[] { start, end };
	}

	public static class Application
	{
		public static string loadedLevelName => Engine.ActiveScene;
		public static void LoadLevel(string name) => Engine.RequestScene(name);
	}

	/// <summary>
	/// These attributes only let scripts compile, and nothing reads them. RequireComponent adds no
	/// component here, where the engine adds the required one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class ExecuteInEditMode : Attribute { }
}
