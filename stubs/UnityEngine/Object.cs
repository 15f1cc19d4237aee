// Stand-in for the engine's object model (UnityEngine): Object with the engine's null rules,
// GameObject, Component, Behaviour, MonoBehaviour (Invoke and coroutines by name), Transform and
// RectTransform. The life cycle itself runs in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }
		public override string ToString() => name + " (" + GetType().Name + ")";

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => id;

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

		/// <summary>Keeps the root of the object's hierarchy through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			// The root is marked even when target sits under a parent; Unity only keeps root
			// objects and, for a child, warns and does nothing.
			if (g) g.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, position, rotation);

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject g in Engine.objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components) if (!c.destroyed && c is T t) return t;
			return null;
		}

		internal Object CloneShallow()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++nextId;
			return o;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform tr;
		bool active = true;
		internal bool keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, so any transform can be cast to one; in
			// Unity a new GameObject has a plain Transform unless it is built for UI.
			tr = new RectTransform();
			Attach(tr);
			Engine.objects.Add(this);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			active = value;
			Engine.ActivationChanged(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb) Engine.Refresh(mb);
			return c;
		}
		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (!c.destroyed && c is T t) return t;
			return default;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return default;
			T own = GetComponent<T>();
			if (own != null && !own.Equals(null)) return own;
			foreach (Transform child in tr.children.ToArray())
			{
				T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null && !found.Equals(null)) return found;
			}
			return default;
		}

		public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value);

		/// <summary>Active objects only, as in the engine.</summary>
		public static GameObject Find(string name)
		{
			// Names are compared whole, so "a/b" finds nothing here, while Unity's GameObject.Find
			// treats '/' as a path through the hierarchy.
			foreach (GameObject g in Engine.objects) if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			// A tag that no object carries gives null here, even one never defined; Unity throws
			// for a tag that is not in its tag list.
			foreach (GameObject g in Engine.objects) if (!g.destroyed && g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; if (this is MonoBehaviour mb) Engine.Refresh(mb); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == (object)this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.owner == (object)this && i.method == methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object result = Engine.Call(this, methodName, value, value != null);
			return result is IEnumerator e ? Engine.StartRoutine(this, e) : null;
		}
		public void StopAllCoroutines() { foreach (Coroutine r in Engine.routines) if (r.owner == (object)this) r.done = true; }

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;
		Transform par;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => par == null ? lp : par.TransformPoint(lp);
			set => lp = par == null ? value : par.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => par == null ? lr : par.rotation * lr;
			set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// Scales are multiplied axis by axis and parent rotation is ignored, so under a rotated,
		/// non-uniformly scaled parent this differs from Unity's lossyScale.
		/// </summary>
		public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
		public Vector3 forward => rotation * Vector3.forward;

		public Transform parent { get => par; set => SetParent(value, true); }
		public Transform root => par == null ? this : par.root;

		/// <summary>Re-parents; by default the world pose is kept.</summary>
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (ReferenceEquals(p, par)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			par?.children.Remove(this);
			par = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 s = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z));
			}
			Engine.ActivationChanged(gameObject);
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>A child by name, or a path of names separated by '/'; inactive ones too.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	/// <summary>Every object's transform; anchoredPosition is the local x and y.</summary>
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			// Unity measures anchoredPosition from the anchor reference point, so it matches local
			// x and y only when anchors and pivot coincide; here the two are always the same.
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
