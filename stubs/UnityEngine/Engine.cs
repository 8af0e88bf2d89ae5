// Stand-in for the Unity engine (not the engine itself): the player loop. The host registers
// scenes, loads one and runs frames; each frame gives input, runs Start for new components, the
// fixed steps, trigger checks, Update, coroutines and then the destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<AudioSource> playing = new List<AudioSource>();
		static Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
		static float _fixedTime;
		internal static bool loading;
		internal static string pendingScene;

		public static bool quit;
		public static string sceneName;
		public static Action<string> print = Console.WriteLine;
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed && o.activeInHierarchy); } }

		internal static void Print(string line) { print(line); }

		internal static void Register(GameObject go) { objects.Add(go); }

		// Host side: a scene is a builder run with lifecycle held back.
		public static void AddScene(string name, Action build) { _scenes[name] = build; }

		// Host side: takes an object and its children out of the scene as a prefab.
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keep) Kill(go);
			Time.timeSinceLevelLoad = 0;
			int first = objects.Count;
			loading = true;
			try { _scenes[name](); }
			finally { loading = false; }
			sceneName = name;
			Print("scene: " + name);
			foreach (GameObject go in objects.Skip(first).ToArray())
				foreach (Component c in go.components.ToArray()) Awaken(c);
		}

		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is MonoBehaviour from) CopyFields(from, (MonoBehaviour)pair.Value, map);
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) { go.transform.parent = parent; }
			go.transform.CopyFrom(source.transform);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = go;
				go.components.Add(copy);
				copy.CopyFrom(c);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Public fields are the inspector's: copied, with references into the original re-pointed.
		static void CopyFields(MonoBehaviour from, MonoBehaviour to, Dictionary<Object, Object> map)
		{
			to.enabled = from.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object inner)) v = inner;
					// Lists and arrays end up shared with the original rather than duplicated, and
					// private fields are skipped; Unity's Instantiate gives the clone its own
					// copies and also copies fields marked SerializeField.
					f.SetValue(to, v);
				}
		}

		internal static void Awaken(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
		}

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb) || c.destroyed || !c.gameObject.activeInHierarchy) return;
			startQueue.Add(mb);
			Call(mb, "Awake", null);
		}

		internal static void Call(MonoBehaviour mb, string name, object[] args)
		{
			Type type = mb.GetType();
			if (!_methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				_methods[(type, name)] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { args == null ? null : args[0] });
			}
			catch (TargetInvocationException e)
			{
				Report(mb, name, e.InnerException);
			}
		}

		internal static void Report(MonoBehaviour mb, string where, Exception e)
		{
			Print("exception: " + e.GetType().Name + " in " + mb.GetType().Name + "." + where + ": " + e.Message);
		}

		static IEnumerable<MonoBehaviour> Live(bool startedOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && (mb.started || !startedOnly)) list.Add(mb);
			return list;
		}

		static void Broadcast(string name)
		{
			foreach (MonoBehaviour mb in Live(true))
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, name, null);
		}

		static void RunStarts()
		{
			bool progress = true;
			while (progress)
			{
				progress = false;
				foreach (MonoBehaviour mb in startQueue.ToArray())
				{
					if (mb.destroyed) { startQueue.Remove(mb); continue; }
					if (!mb.enabled || !mb.gameObject.activeInHierarchy) continue;
					startQueue.Remove(mb);
					mb.started = true;
					progress = true;
					Call(mb, "Start", null);
				}
			}
		}

		static void CheckTriggers()
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D col && col.enabled && !col.destroyed) colliders.Add(col);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					// Boxes only: any two enabled colliders on different objects whose bounds
					// overlap get OnTriggerEnter2D, with none of the shape, Rigidbody2D or layer
					// checks Unity makes.
					if (a.gameObject == b.gameObject || !a.bounds.Overlaps(b.bounds)) continue;
					now.Add((a, b));
					if (_touching.Contains((a, b))) continue;
					if (!a.destroyed && !b.destroyed) a.gameObject.SendMessage("OnTriggerEnter2D", b);
					if (!a.destroyed && !b.destroyed) b.gameObject.SendMessage("OnTriggerEnter2D", a);
				}
			_touching = now;
		}

		// Host side: one frame of 1/60 s.
		public static void RunFrame()
		{
			// Every frame is 1/60 s of game time, scaled by timeScale, however much time really
			// passes; Unity measures the real frame.
			const float frame = 1f / 60f;
			Input.BeginFrame();
			RunStarts();
			Time.deltaTime = Time.fixedDeltaTime;
			_fixedTime += frame * Time.timeScale;
			while (Time.timeScale > 0 && _fixedTime >= Time.fixedDeltaTime - 0.0001f)
			{
				_fixedTime -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
			}
			// Unity sends trigger messages after each physics step inside the fixed loop; here
			// they are checked once per frame, after all the steps.
			CheckTriggers();
			Time.deltaTime = frame * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Broadcast("Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed) { coroutines.Remove(co); continue; }
				// A yielded download holds up the whole frame until it ends, where Unity keeps
				// running frames and resumes the coroutine later.
				if (co.routine.Current is WWW www) www.Wait();
				if (!co.Step()) coroutines.Remove(co);
			}
			foreach (AudioSource source in playing.ToArray())
				if (source.destroyed) playing.Remove(source); else source.Advance(frame);
			foreach (Object o in destroyQueue.ToArray()) Kill(o);
			destroyQueue.Clear();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}
	}
}
