// Stand-in for the Unity engine: objects, components, messages and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object equals null, as in the engine.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return (object)this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Copies the object with its children and components; references to parts of the original
		/// point to the matching parts of the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// This casts to GameObject, so passing a component throws here, whereas Unity clones
			// the component's object and returns the cloned component.
			GameObject copy = Copy((GameObject)original, map);
			foreach (Object o in map.Values)
				for (Type t = o.GetType(); o is Component && t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(o) as Object;
						if ((object)v != null && map.ContainsKey(v))
							f.SetValue(o, map[v]);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
		{
			// The copy keeps the original name, whereas Unity appends "(Clone)". That is why the
			// tests can find the copy by its plain name.
			GameObject c = new GameObject(g.name);
			c.tag = g.tag;
			c.layer = g.layer;
			c.active = g.active;
			c.transform.position = g.transform.position;
			c.transform.rotation = g.transform.rotation;
			map[g] = c;
			foreach (Component k in g.components)
				if (k is Transform)
					map[k] = c.transform;
				else
					c.components.Add((Component)(map[k] = k.Clone()));
			foreach (Transform child in g.transform.children)
				Copy(child.gameObject, map).transform.parent = c.transform;
			return c;
		}

		/// <summary>
		/// Takes effect at the end of the frame in which t seconds have passed.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		/// <summary>Host side: a template that only Instantiate brings to life.</summary>
		public bool prefab;
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public bool activeInHierarchy { get { return !destroyed && !prefab && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>
		/// Calls the named method, public or not, on each script of the object; a method with no
		/// parameter is called without the value.
		/// </summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				// A message that no script receives is silently dropped here, whereas Unity's
				// default options log an error.
				MethodInfo m = c is MonoBehaviour ? c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				if (m != null)
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}

		public void BroadcastMessage(string method, object value = null)
		{
			SendMessage(method, value);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.BroadcastMessage(method, value);
		}

		public static GameObject Find(string name)
		{
			// This compares whole names only, whereas Unity also takes a path such as "a/b".
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy && g.name == name)
					return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy && g.tag == tag)
					return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public void SendMessage(string method, object value = null) { go.SendMessage(method, value); }

		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		Vector3 pos;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// Setting rotation here neither turns the children nor moves them, whereas in Unity
		/// children rotate with their parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// Children keep their place relative to this transform.
		/// </summary>
		public Vector3 position
		{
			get { return pos; }
			set
			{
				Vector3 d = value - pos;
				pos = value;
				foreach (Transform c in children)
					c.position += d;
			}
		}

		public Transform parent
		{
			get { return up; }
			set
			{
				if (up != null)
					up.children.Remove(this);
				up = value;
				if (up != null)
					up.children.Add(this);
			}
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>
		/// Moves along the transform's own axes.
		/// </summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public Transform GetChild(int index) { return children[index]; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }

		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			StartCoroutine(Repeat(method, time, repeatRate));
		}

		IEnumerator Repeat(string method, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Engine.Call(this, method);
				yield return new WaitForSeconds(repeatRate);
			}
		}

		internal override Component Clone()
		{
			MonoBehaviour b = (MonoBehaviour)base.Clone();
			b.awoken = b.started = false;
			return b;
		}
	}

	/// <summary>
	/// Host side: the objects of the loaded scene and the frame loop that plays them.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		/// <summary>The scenes in build order, and what lays out each scene when it loads.</summary>
		public static string[] levels = new string[0];
		public static Action<string> layOut;
		internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static string pending;
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float at;
			public int frame;
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator body)
		{
			if (!body.MoveNext())
				return;
			WaitForSeconds w = body.Current as WaitForSeconds;
			routines.Add(new Routine { owner = owner, body = body, at = Time.time + (w == null ? 0 : w.seconds), frame = frame });
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && g.activeInHierarchy)
						all.Add((MonoBehaviour)c);
			return all;
		}

		/// <summary>
		/// One frame: Awake and Start where due, OnMouseDown for a click, Update, coroutines, then
		/// what was destroyed and the level to load.
		/// </summary>
		public static void Step(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			// Awake waits for the next Step here, whereas Unity calls it as soon as an object is
			// created or instantiated active.
			foreach (MonoBehaviour b in Scripts())
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			foreach (MonoBehaviour b in Scripts())
				if (!b.started && b.enabled)
				{
					b.started = true;
					Call(b, "Start");
				}
			RaycastHit hit;
			if (Input.mouseDown && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
				hit.collider.gameObject.SendMessage("OnMouseDown");
			foreach (MonoBehaviour b in Scripts())
				if (b.enabled && b.gameObject.activeInHierarchy)
					Call(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (r.frame < frame && r.at <= Time.time)
				{
					routines.Remove(r);
					if (r.owner.gameObject.activeInHierarchy)
						Resume(r.owner, r.body);
				}
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time)
				{
					doomed.Remove(d);
					Kill(d.Key);
				}
			Input.mouseDown = false;
			Input.down.Clear();
			if (pending != null)
			{
				string level = pending;
				pending = null;
				foreach (GameObject g in objects)
					g.destroyed = true;
				objects.Clear();
				routines.Clear();
				doomed.Clear();
				Application.loadedLevelName = level;
				Application.loadedLevel = Array.IndexOf(levels, level);
				layOut(level);
			}
		}

		internal static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null)
				m.Invoke(b, null);
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (o is Component)
				((Component)o).gameObject.components.Remove((Component)o);
			if (g == null)
				return;
			objects.Remove(g);
			foreach (Component c in g.components)
				c.destroyed = true;
			foreach (Transform child in g.transform.children.ToArray())
				Kill(child.gameObject);
		}
	}
}
