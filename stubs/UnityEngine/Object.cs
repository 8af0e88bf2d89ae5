// Stand-in for the Unity engine (not the engine itself): objects, game objects, components and
// the rules of their lifetime that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && this == null; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives only the name, where Unity's ToString adds the type in parentheses after it.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Copy(original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Copy(original, clone => { clone.transform.position = position; clone.transform.rotation = rotation; });
		}

		static Object Copy(Object original, Action<GameObject> place)
		{
			GameObject source = original is Component c ? c.gameObject : original as GameObject;
			GameObject clone = Engine.Clone(source);
			clone.name = source.name + "(Clone)";
			if (place != null) place(clone);
			Engine.Awaken(clone);
			return original is Component oc ? clone.GetComponent(oc.GetType()) : clone;
		}

		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			// Marks the root even when obj sits under a parent; Unity acts only on root objects
			// and warns otherwise.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!isPrefab && !Engine.loading) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> found) where T : class
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components)
				if (!c.destroyed && c is T t) found.Add(t);
			foreach (Transform child in go.transform.children.ToArray())
				Collect(child.gameObject, found);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) Engine.Call(mb, methodName, value == null ? null : new object[] { value });
		}

		public static GameObject Find(string name)
		{
			// Matches whole names only; Unity's Find also reads a name containing a slash as a
			// path down the hierarchy.
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		// Copies the inspector values of a built-in component onto its clone.
		internal virtual void CopyFrom(Component source) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal override void CopyFrom(Component source) { enabled = ((Behaviour)source).enabled; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			if (co.Step()) Engine.coroutines.Add(co);
			return co;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;

		// Runs to the next yield; false once the routine has ended.
		internal bool Step()
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Engine.Report(owner, "coroutine", e);
				return false;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
