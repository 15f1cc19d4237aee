// The host's commands: what a player's taps, the keyboard and time would do to the game.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries out one text command at a time against the running engine: Execute splits the line into
/// words and dispatches on the first one, and the helpers below turn the remaining words into
/// objects, members and typed values.
/// </summary>
public static class Host
{
	/// <summary>Runs one command line; false for quit.</summary>
	public static bool Execute(string line)
	{
		// Removing empty entries lets repeated spaces pass ("wait  0.1" is two words), and a blank
		// or all-space line becomes zero words, which is ignored and keeps the loop going.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		// A missing word ("wait" alone) raises IndexOutOfRangeException and bad text raises
		// FormatException; only the listed exception types are printed as "error: ..." and the
		// command loop goes on, while any other type propagates out of Execute.
		try
		{
			switch (w[0])
			{
				case "quit": return false;
				// Number parses with the invariant culture, so "0.1" reads the same under any
				// system locale.
				case "wait": Engine.RunSeconds(Number(w[1])); break;
				case "send": Send(w); break;
				case "set": Set(w); break;
				case "mouse":
					Engine.SetMouse(Number(w[1]), Number(w[2]));
					// Without a fourth word, or with "move", the mouse only moves; "down" presses
					// button 0 and any other word releases it. For example, "mouse 480 160 down"
					// presses and "mouse 480 160 up" releases.
					if (w.Length > 3 && w[3] != "move") Engine.MouseButton(0, w[3] == "down");
					// One frame is run after the input so scripts read the new mouse state before
					// the next command.
					Engine.RunFrames(1);
					break;
				// The key name is matched case-insensitively ("space" gives KeyCode.Space); an
				// unknown name throws ArgumentException, which is reported.
				case "key": Engine.PressKey(Enum.Parse<KeyCode>(w[1], true)); Engine.RunFrames(1); break;
				case "load":
					// The remaining words are rejoined with single spaces, so a scene whose name
					// contains spaces can be loaded.
					string scene = string.Join(" ", w, 1, w.Length - 1);
					if (!Engine.HasScene(scene)) throw new ArgumentException("no scene " + scene);
					Engine.LoadScene(scene);
					break;
				case "show": Console.Write(Show()); break;
				case "prefs": foreach (string p in PlayerPrefs.Dump()) Console.WriteLine(p); break;
				default: Console.WriteLine("error: unknown command " + w[0]); break;
			}
		}
		catch (Exception ex) when (ex is ArgumentException || ex is IndexOutOfRangeException || ex is FormatException || ex is InvalidOperationException
			|| ex is InvalidCastException || ex is OverflowException)
		{
			Console.WriteLine("error: " + ex.Message);
		}
		return true;
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// GameObject.Find sees only active objects, so an inactive or absent name becomes an
	/// ArgumentException rather than a null.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

	/// <summary>send OBJECT METHOD [ARG]: SendMessage, as a button or the engine does.</summary>
	static void Send(string[] w)
	{
		GameObject g = Find(w[1]);
		// The argument is everything from the fourth word on. With "send X M 3", M receives int 3;
		// with no fourth word, it receives null.
		g.SendMessage(w[2], w.Length > 3 ? Typed(string.Join(" ", w, 3, w.Length - 3)) : null);
	}

	/// <summary>A typed value: int, float or string (<c>""</c> for an empty string).</summary>
	static object Typed(string text)
	{
		// The int test comes first, so "3" stays an int while "3.5" becomes a float. Words never
		// arrive empty, so the two-quote text is the only way to pass "".
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return text == "\"\"" ? "" : text;
	}

	/// <summary>set OBJECT COMPONENT.MEMBER VALUE: a slider moved, a field typed, a scene value;
	/// set CLASS.FIELD VALUE: a game class's static value; set PlayerPrefs.KEY VALUE: a saved record.</summary>
	static void Set(string[] w)
	{
		// A dot in the second word selects the static or PlayerPrefs form, so an object name that
		// contains a dot cannot be used with the component form. In "set Slider UISlider.value
		// 0.5", cm is ["UISlider","value"] and text is "0.5".
		bool isStatic = w[1].Contains('.');
		// The split count of 2 keeps any further dots in the member part; a word with no dot
		// leaves cm with one element, so cm[1] fails and is reported.
		string[] cm = w[isStatic ? 1 : 2].Split('.', 2);
		string text = string.Join(" ", w, isStatic ? 2 : 3, w.Length - (isStatic ? 2 : 3));
		if (isStatic && cm[0] == "PlayerPrefs")
		{
			object typed = Typed(text);
			if (typed is int i) PlayerPrefs.SetInt(cm[1], i);
			else if (typed is float n) PlayerPrefs.SetFloat(cm[1], n);
			else PlayerPrefs.SetString(cm[1], (string)typed);
			return;
		}
		// The first component, in GetComponents order, whose simple type name matches is used; for
		// the static form c stays null, which SetValue takes as the static target.
		Component c = isStatic ? null : Array.Find(Find(w[1]).GetComponents<Component>(), x => x.GetType().Name == cm[0]) ?? throw new ArgumentException("no component " + cm[0] + " on " + w[1]);
		Type type = isStatic ? typeof(StaticVariables).Assembly.GetType(cm[0]) ?? throw new ArgumentException("no class " + cm[0]) : c.GetType();
		// A field, private or public, is preferred; a property is looked up only when no field
		// exists, and GetProperty(string) finds public ones only.
		FieldInfo f = type.GetField(cm[1], (isStatic ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.Public | BindingFlags.NonPublic);
		PropertyInfo p = f == null ? type.GetProperty(cm[1]) : null;
		Type t = f?.FieldType ?? p?.PropertyType ?? throw new ArgumentException("no member " + cm[1]);
		// Enum names are matched case-sensitively, generic lists go through List, and anything
		// else goes through Convert.ChangeType ("3" for int, "True" for bool).
		object v = t.IsEnum ? Enum.Parse(t, text) : t.IsGenericType && typeof(System.Collections.IList).IsAssignableFrom(t) ? List(t, text)
			: Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
		if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
	}

	/// <summary>A list value: comma-separated items ("11,9,11"; "-" for an empty list).</summary>
	static object List(Type t, string text)
	{
		// The whole list is replaced, not appended to. "11,9,11" gives [11, 9, 11], and "-" gives
		// an empty list.
		System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(t);
		foreach (string item in text.Split(',', StringSplitOptions.RemoveEmptyEntries))
			if (item != "-") list.Add(Convert.ChangeType(item, t.GetGenericArguments()[0], CultureInfo.InvariantCulture));
		return list;
	}

	/// <summary>Active objects, indented under their parents, with their widgets' texts and values.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder("scene " + Engine.ActiveScene + "\n");
		foreach (GameObject g in Engine.Objects)
			if (g.transform.parent == null && g.activeInHierarchy) Show(g, 0, sb);
		return sb.ToString();
	}

	static void Show(GameObject g, int depth, StringBuilder sb)
	{
		sb.Append(' ', depth * 2).Append(g.name);
		// A position is printed only for objects that have a Collider or a Camera, since those are
		// where placement matters for hits and view.
		if (g.GetComponent<Collider>() || g.GetComponent<Camera>()) sb.Append("  at ").Append(g.transform.position);
		foreach (Component c in g.GetComponents<Component>())
		{
			string d = Describe(c);
			if (d != null) sb.Append("  ").Append(d);
		}
		sb.Append('\n');
		for (int i = 0; i < g.transform.childCount; i++)
			if (g.transform.GetChild(i).gameObject.activeSelf) Show(g.transform.GetChild(i).gameObject, depth + 1, sb);
	}

	static string Describe(Component c)
	{
		// "0.##" prints 0.5 as "0.5", 1 as "1" and 0.333 as "0.33".
		string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
		// The first matching case wins. The NGUI widgets come before the MonoBehaviour catch-all
		// so they show values; the catch-all names scripts outside the UI assembly, and the rest
		// (Transform, colliders) print nothing.
		switch (c)
		{
			// Newlines are escaped so each object stays on one output line.
			case Text t: return "text=\"" + t.text.Replace("\n", "\\n") + "\"";
			// Fill is shown only below 1, the sprite name only when a sprite is set, and "off"
			// when the image is disabled.
			case Image i: return "image(a=" + F(i.color.a) + (i.fillAmount < 1 ? " fill=" + F(i.fillAmount) : "") + (i.sprite ? " " + i.sprite.name : "") + (i.enabled ? "" : " off") + ")";
			case Button b: return b.interactable ? "button" : "button(off)";
			case InputField f: return "input=\"" + f.text + "\"";
			case Dropdown d: return "dropdown=" + d.value;
			case Scrollbar s: return "scroll=" + F(s.value);
			case AudioSource a: return "audio(" + (a.clip ? a.clip.name : "-") + (a.mute ? " muted" : "") + (a.enabled ? "" : " off") + ")";
			case UILabel l: return "label=\"" + l.text + "\"" + (l.enabled ? "" : "(off)");
			case UISlider s: return "slider=" + F(s.value);
			case UISprite s: return "sprite(fill=" + F(s.fillAmount) + ")";
			case MonoBehaviour m when m.GetType().Assembly != typeof(Image).Assembly: return m.GetType().Name + (m.enabled ? "" : "(off)");
			default: return null;
		}
	}
}
