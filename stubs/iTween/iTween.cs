// Stand-in for the iTween tweening library: MoveTo, ScaleTo, RotateTo, ValueTo with the keys the scripts pass.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutBounce, easeOutElastic, easeInElastic, easeOutBack }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Scale, Rotate, Value }

	Kind kind;
	Hashtable args;
	float time, delay, waited, elapsed;
	EaseType ease;
	LoopType loop;
	bool begun;
	Vector3 from, to;

	/// <summary>
	/// Real iTween logs an error and returns null when given an odd number of arguments; this stub
	/// drops the last, unpaired one.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = Num(args, "time", 1f);
		t.delay = Num(args, "delay", 0f);
		// Real iTween falls back to easeOutExpo, not linear, and also accepts the ease type as its
		// name in a string, which this cast rejects.
		t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		t.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
	}

	static float Num(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	bool IsLocal
	{
		get { return args.ContainsKey("islocal") && (bool)args["islocal"]; }
	}

	// Reads the start value and works out the end value (when the delay ends).
	void Begin()
	{
		begun = true;
		// This stub's ValueTo tweens only numbers, read as floats into x, and onupdate receives
		// that float; real iTween also tweens vectors and colours.
		if (kind == Kind.Value)
		{
			from = new Vector3(Num(args, "from", 0f), 0, 0);
			to = new Vector3(Num(args, "to", 0f), 0, 0);
			return;
		}
		if (kind == Kind.Move) from = IsLocal ? transform.localPosition : transform.position;
		else if (kind == Kind.Scale) from = transform.localScale;
		else from = transform.eulerAngles;

		string whole = kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "rotation";
		to = args.ContainsKey(whole) ? (Vector3)args[whole] : from;
		to = new Vector3(Num(args, "x", to.x), Num(args, "y", to.y), Num(args, "z", to.z));
		if (kind == Kind.Rotate)
			to = new Vector3(from.x + Shortest(from.x, to.x), from.y + Shortest(from.y, to.y), from.z + Shortest(from.z, to.z));
	}

	static float Shortest(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	static float Wrap(float a)
	{
		a %= 360f;
		return a < 0f ? a + 360f : a;
	}

	void Update()
	{
		if (!begun)
		{
			waited += Time.deltaTime;
			if (waited < delay - 0.0001f) return;
			Begin();
			elapsed = waited - delay;
		}
		else elapsed += Time.deltaTime;
		if (elapsed < time - 0.0001f)
		{
			Apply(Ease(ease, elapsed / time));
			return;
		}
		Apply(1f, true);
		if (loop == LoopType.none)
		{
			SendTo("oncomplete", null);
			Destroy(this);
			return;
		}
		elapsed = 0;
		if (loop == LoopType.pingPong)
		{
			Vector3 t = from; from = to; to = t;
		}
	}

	void Apply(float e, bool end = false)
	{
		Vector3 v = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
		if (end) v = to;
		if (kind == Kind.Move)
		{
			if (IsLocal) transform.localPosition = v; else transform.position = v;
		}
		else if (kind == Kind.Scale) transform.localScale = v;
		else if (kind == Kind.Rotate)
		{
			if (end) v = new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
			transform.eulerAngles = v;
		}
		if (kind == Kind.Value) SendTo("onupdate", v.x);
		else SendTo("onupdate", null);
	}

	void SendTo(string key, object value)
	{
		if (!args.ContainsKey(key)) return;
		GameObject receiver = args.ContainsKey(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		if (receiver) receiver.SendMessage((string)args[key], value);
	}

	// Easing curves on 0..1; each maps 0 to 0 and 1 to 1.
	static float Ease(EaseType type, float t)
	{
		const float Pi = MathF.PI;
		switch (type)
		{
			case EaseType.spring:
				return 1f - (1f - t) * MathF.Exp(-5f * t) * MathF.Cos(3f * Pi * t);
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			case EaseType.easeOutElastic:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return MathF.Pow(2f, -10f * t) * MathF.Sin((10f * t - 0.75f) * (2f * Pi / 3f)) + 1f;
			case EaseType.easeInElastic:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return -MathF.Pow(2f, 10f * t - 10f) * MathF.Sin((10f * t - 10.75f) * (2f * Pi / 3f));
			case EaseType.easeOutBack:
				float s = 1.70158f, u = t - 1f;
				return 1f + (s + 1f) * u * u * u + s * u * u;
			default:
				return t;
		}
	}
}
