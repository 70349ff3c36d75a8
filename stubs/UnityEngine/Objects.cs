// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string mName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		/// <summary>A destroyed object compares equal to null, as the engine's objects do.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		/// <summary>A GameObject original gives a GameObject clone; a component original gives the clone's component.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Runtime.Clone(original, position, rotation);
		}
		public static Object Instantiate(Object original)
		{
			Transform t = original is GameObject g ? g.transform : ((Component)original).transform;
			return Runtime.Clone(original, t.position, t.rotation);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null && !Runtime.toDestroy.Contains(obj)) Runtime.toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null) go.keepOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool inScene;
		bool mActive = true;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			inScene = true;
			Runtime.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy
		{
			get { return mActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only the flag changes in this stub; Unity also sends OnEnable or OnDisable to the
		/// object's enabled behaviours when its active state changes.
		/// </summary>
		public void SetActive(bool value) { mActive = value; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Awake runs at once, as it does when the engine adds a component.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}
		/// <summary>
		/// This stub sends Awake even when the object is inactive and never sends OnEnable, whereas
		/// Unity holds Awake back until the object becomes active and follows it with OnEnable.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb && inScene) Runtime.Send(mb, "Awake", null, false);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Runtime.objects)
				if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}

		public void SendMessage(string methodName) { Runtime.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Runtime.SendMessage(this, methodName, value, true); }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Animation animation { get { return go.animation; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal double resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Runs the routine at once up to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.routine = routine;
			coroutines.Add(c);
			Runtime.Advance(this, c);
			return c;
		}
	}
}
