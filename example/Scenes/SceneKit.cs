// The scenes' data, as the engine's scene files would hold it: each builder creates the objects
// of one scene and sets the scripts' references. Unset references become blank placeholders
// (missing art); arrays are sized as the scripts index them. No script's work is done here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class SceneAttribute : Attribute
{
	public readonly string Name;
	public SceneAttribute(string name) { Name = name; }
}

public static partial class Scenes
{
	public static readonly string[] Countries = { "Select Country", "India", "United States", "United Kingdom", "Germany", "Japan" };
	public static readonly string[] CountryCodes = { "IND", "USA", "GBR", "GER", "JPN" };

	/// <summary>Registers every builder, builds what the game keeps across scenes and loads the first scene.</summary>
	public static void Start(string firstScene)
	{
		foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			foreach (SceneAttribute a in m.GetCustomAttributes<SceneAttribute>())
				Engine.Register(a.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
		Engine.Build(Kept);
		if (Engine.HasScene(firstScene)) Engine.LoadScene(firstScene);
		else Console.WriteLine("error: no scene " + firstScene);
	}

	/// <summary>The managers the game's first scene creates and keeps.</summary>
	static void Kept()
	{
		UserDetails user = Obj("UserDetails").AddComponent<UserDetails>();
		user._CountryImages = new List<Dropdown.OptionData>();
		foreach (string c in Countries) user._CountryImages.Add(new Dropdown.OptionData(c, new Sprite { name = c }));
		SoundManager sound = Obj("SoundManager").AddComponent<SoundManager>();
		sound._BGSource = Obj("BGSource", sound.transform).AddComponent<AudioSource>();
		sound._EffectsSource = Obj("EffectsSource", sound.transform).AddComponent<AudioSource>();
		sound._BGClips = Placeholders<AudioClip>("BGClip", 4);
		Fill(sound);
		Obj("ExternalInterfaceHandler").AddComponent<ExternalInterfaceHandler>();
		Fill(Obj("AdsManager").AddComponent<AdsManager>());
		Obj("PlayGameServicesHandler").AddComponent<PlayGameServicesHandler>();
		Obj("AchievementsHandler").AddComponent<AchievementsHandler>();
	}

	[Scene("LoadingPage")]
	static void LoadingPage()
	{
		Obj("LoadingPage").AddComponent<LoadingPage>();
	}

	// ---------------------------------------------------------------- building blocks

	public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		if (tag != null) g.tag = tag;
		if (!active) g.SetActive(false);
		return g;
	}

	/// <summary>An object at center with a world-aligned box collider of that size.</summary>
	public static GameObject Box(string name, Transform parent, Vector3 center, Vector3 size, bool trigger = false, string tag = null)
	{
		GameObject g = Obj(name, parent, tag);
		g.transform.position = center;
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return g;
	}

	public static T Part<T>(string name, Transform parent) where T : Component => Obj(name, parent).AddComponent<T>();

	public static T[] Placeholders<T>(string name, int count) where T : UnityEngine.Object, new()
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++) { items[i] = new T(); items[i].name = name + i; }
		return items;
	}

	/// <summary>A button as the menu scripts use it: Button and Image, its label on the first child.</summary>
	public static GameObject ButtonObj(string name, Transform parent, string label)
	{
		GameObject b = Obj(name, parent);
		b.AddComponent<Button>();
		b.AddComponent<Image>();
		Part<Text>("Text", b.transform).text = label;
		return b;
	}

	/// <summary>Sets every unset reference of a script to a blank placeholder under its object, as
	/// missing art: a child object (with the component the field asks for), a blank asset, an empty
	/// array or list; null entries of a sized array become placeholders too.</summary>
	public static T Fill<T>(T script, params string[] keepUnset) where T : Component
	{
		for (Type t = script.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (Array.IndexOf(keepUnset, f.Name) >= 0) continue;
				object v = f.GetValue(script);
				if (f.FieldType == typeof(string)) { if (v == null) f.SetValue(script, ""); }
				else if (f.FieldType.IsArray)
				{
					Array a = (Array)v ?? Array.CreateInstance(f.FieldType.GetElementType(), 0);
					for (int i = 0; i < a.Length; i++)
						if (IsUnset(a.GetValue(i))) a.SetValue(Blank(f.FieldType.GetElementType(), f.Name + i, script.transform), i);
					f.SetValue(script, a);
				}
				else if (typeof(IList).IsAssignableFrom(f.FieldType))
				{
					IList l = (IList)v ?? (IList)Activator.CreateInstance(f.FieldType);
					Type e = f.FieldType.GetGenericArguments()[0];
					for (int i = 0; i < l.Count; i++) if (IsUnset(l[i])) l[i] = Blank(e, f.Name + i, script.transform);
					f.SetValue(script, l);
				}
				else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && IsUnset(v))
					f.SetValue(script, Blank(f.FieldType, f.Name, script.transform));
			}
		return script;
	}

	static bool IsUnset(object v) => v == null || (v is UnityEngine.Object o && !o);

	static object Blank(Type t, string name, Transform parent)
	{
		if (t == typeof(GameObject)) return Obj(name, parent);
		if (typeof(Transform).IsAssignableFrom(t)) return Obj(name, parent).transform;
		if (typeof(Component).IsAssignableFrom(t)) return Obj(name, parent).AddComponent(t);
		if (typeof(UnityEngine.Object).IsAssignableFrom(t)) { UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t); o.name = name; return o; }
		return null;
	}
}
