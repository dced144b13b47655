// Stand-in for the Unity engine: the part of the engine that runs the scripts. Unity has no such
// class; the host (the console player in example/, or a test) uses it to step frames, feed input,
// build levels and read what the scripts left. The scripts themselves never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the level's objects and drives each script's life. Attached and EndLoad send Awake and
	/// OnEnable, and ActivityChanged and DestroyNow send OnEnable, OnDisable and OnDestroy. Step
	/// runs one frame in this order: Start, FixedUpdate with Physics.Simulate, Update, due invokes,
	/// ready coroutines, LateUpdate, then two OnGUI passes. Destroys and a requested level wait
	/// until the frame's end. While loading is set, newly attached behaviours are queued and woken
	/// together by EndLoad. Clone uses the same queue, so a copied hierarchy wakes only once it is
	/// complete. Message lookups are cached by type and method name.
	/// </summary>
	public static class Host
	{
		/// <summary>Builds the objects of a level by name, as the level's scene would.</summary>
		public static Action<string> LevelBuilder;

		/// <summary>Folder that holds PlayerPrefs and Application.persistentDataPath.</summary>
		public static string DataFolder = Path.Combine(Path.GetTempPath(), "unity-stand-in");

		/// <summary>Folder searched by Resources.Load.</summary>
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Every Debug.Log line and every exception a script threw, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Called with each opened address and each loaded level name.</summary>
		public static Action<string> Print = Console.WriteLine;

		public static readonly List<string> OpenedUrls = new List<string>();

		/// <summary>The buttons and labels that OnGUI showed in the last frame.</summary>
		public static readonly List<string> GuiShown = new List<string>();
		public static bool QuitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<Object> kept = new HashSet<Object>();
		private static readonly List<Behaviour> awakeQueue = new List<Behaviour>();
		private static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<Action> frameTasks = new List<Action>();
		private static bool loading;
		private static string levelToLoad;
		private static AsyncOperation levelOperation;
		private static float fixedTime;

		private class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
		}

		/// <summary>Forgets every object and setting of an earlier run, for a new start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			kept.Clear();
			awakeQueue.Clear();
			destroyQueue.Clear();
			invocations.Clear();
			coroutines.Clear();
			frameTasks.Clear();
			Log.Clear();
			Errors.Clear();
			OpenedUrls.Clear();
			QuitRequested = false;
			loading = false;
			levelToLoad = null;
			levelOperation = null;
			fixedTime = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			Application.loadedLevelName = null;
			Input.Clear();
			PlayerPrefs.Reload();
		}

		// ---------------------------------------------------------------------------------
		// Levels

		/// <summary>Loads a level at once, as the player does for the first level.</summary>
		public static void LoadLevelNow(string level)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !kept.Contains(go)) DestroyNow(go);
			Application.loadedLevelName = level;
			Print("[level] " + level);
			BeginLoad();
			try
			{
				// A level is whatever LevelBuilder builds for its name, and nothing is built when
				// LevelBuilder is null, where Unity loads the level's scene. Root objects kept
				// through DontDestroyOnLoad survive the load, as in Unity.
				if (LevelBuilder != null) LevelBuilder(level);
			}
			finally
			{
				EndLoad();
			}
		}

		/// <summary>While a level is built, Awake waits until all of its objects exist.</summary>
		public static void BeginLoad() { loading = true; }

		public static void EndLoad()
		{
			loading = false;
			List<Behaviour> queued = new List<Behaviour>(awakeQueue);
			awakeQueue.Clear();
			foreach (Behaviour b in queued)
				if (Object.IsAlive(b) && !b.awake && b.gameObject.activeInHierarchy) Awaken(b);
		}

		internal static AsyncOperation RequestLevel(string level)
		{
			levelToLoad = level;
			levelOperation = new AsyncOperation();
			return levelOperation;
		}

		// ---------------------------------------------------------------------------------
		// Objects

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void KeepOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject go = c != null ? c.gameObject : target as GameObject;
			if (go != null) kept.Add(go.transform.root.gameObject);
		}

		public static IEnumerable<Component> LiveComponents()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed)
					foreach (Component c in go.components.ToArray())
						yield return c;
		}

		internal static void Attached(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.gameObject.isAsset) return;
			if (loading) awakeQueue.Add(b);
			else if (c.gameObject.activeInHierarchy) Awaken(b);
		}

		internal static void Awaken(Behaviour b)
		{
			b.awake = true;
			Call(b, "Awake");
			if (Object.IsAlive(b) && b.enabled && b.gameObject.activeInHierarchy) Enable(b, true);
		}

		internal static void Enable(Behaviour b, bool on)
		{
			if (b.enabledCalled == on) return;
			b.enabledCalled = on;
			Call(b, on ? "OnEnable" : "OnDisable");
		}

		/// <summary>Sends OnEnable/OnDisable (and a first Awake) through a tree whose activity changed.</summary>
		internal static void ActivityChanged(GameObject go)
		{
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || go.isAsset || loading) continue;
				if (active && !b.awake) Awaken(b);
				else if (b.awake && b.enabled) Enable(b, active);
			}
			if (!active)
				coroutines.RemoveAll(co => co.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActivityChanged(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (!Object.IsAlive(obj)) return;
			destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				kept.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) DestroyNow(comp.gameObject);
				else
				{
					DestroyComponent(comp);
					comp.gameObject.components.Remove(comp);
				}
				return;
			}
			obj.destroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awake)
			{
				if (b.enabledCalled) Enable(b, false);
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
			invocations.RemoveAll(i => i.owner == (object)c);
			coroutines.RemoveAll(co => co.owner == (object)c);
		}

		/// <summary>Object.Instantiate: copies a whole hierarchy, then wakes the copy.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : original as GameObject;
			if (source == null)
			{
				// An object that belongs to no GameObject comes back as a new blank instance of
				// its type with only its name set, where Unity copies the object's data.
				Object copy = (Object)Activator.CreateInstance(original.GetType());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject clone = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) ((Component)pair.Value).CopyFrom((Component)pair.Key, map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			loading = wasLoading;
			if (!loading) EndLoad();
			return comp != null ? map[comp] : clone;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParentRaw(parent);
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// ---------------------------------------------------------------------------------
		// Messages

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 1))
						found = m;
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message on a script; false when it has no such method.</summary>
		internal static bool Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return false;
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 1 ? new object[] { hasArg ? arg : null } : new object[0];
			try
			{
				object result = m.Invoke(c, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
			}
			return true;
		}

		internal static void Fail(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (Object.IsAlive(c)) received |= Call(c, name, arg, hasArg);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invocations.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		// ---------------------------------------------------------------------------------
		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && which(co))
				{
					co.done = true;
					coroutines.Remove(co);
				}
		}

		private static void Advance(Coroutine co)
		{
			while (true)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Fail(e);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
					{
						co.done = true;
						return;
					}
					continue;
				}
				object current = top.Current;
				IEnumerator nested = current as IEnumerator;
				if (nested != null)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitFor = current;
				co.waitFrame = Time.frameCount;
				WaitForSeconds wait = current as WaitForSeconds;
				if (wait != null) co.waitUntil = Time.time + wait.seconds;
				return;
			}
		}

		private static bool Ready(Coroutine co)
		{
			object w = co.waitFor;
			if (w is WaitForSeconds) return Time.time >= co.waitUntil - 1e-5f;
			Coroutine other = w as Coroutine;
			if (other != null) return other.done;
			YieldInstruction yi = w as YieldInstruction;
			if (yi != null) return !yi.keepWaiting;
			return Time.frameCount > co.waitFrame;
		}

		// ---------------------------------------------------------------------------------
		// The frame

		/// <summary>Runs one frame of the given length with the input fed since the last one.</summary>
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.BeginFrame();
			AudioSource.Advance(deltaTime);
			foreach (Action task in frameTasks.ToArray()) task();

			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour mb in scripts)
				if (!mb.started && Running(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}

			fixedTime += deltaTime;
			// The host's delta is taken whole: a long frame runs as many FixedUpdate and physics
			// steps as fit. Unity instead caps a frame's time by Time.maximumDeltaTime.
			while (fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Scripts())
					if (mb.started && Running(mb)) Call(mb, "FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
			}

			foreach (MonoBehaviour mb in Scripts())
				if (mb.started && Running(mb)) Call(mb, "Update");

			foreach (Invocation inv in invocations.ToArray())
			{
				if (!invocations.Contains(inv) || Time.time < inv.time - 1e-5f) continue;
				if (!Object.IsAlive(inv.owner)) { invocations.Remove(inv); continue; }
				if (inv.repeat > 0) inv.time += inv.repeat;
				else invocations.Remove(inv);
				if (inv.owner.gameObject.activeInHierarchy) Call(inv.owner, inv.method);
			}

			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !Object.IsAlive(co.owner)) { coroutines.Remove(co); continue; }
				if (!Ready(co)) continue;
				Advance(co);
				if (co.done) coroutines.Remove(co);
			}

			foreach (MonoBehaviour mb in Scripts())
				if (mb.started && Running(mb)) Call(mb, "LateUpdate");

			GuiShown.Clear();
			List<MonoBehaviour> drawing = Scripts().FindAll(mb => mb.started && Running(mb) && FindMethod(mb.GetType(), "OnGUI") != null);
			foreach (bool layout in new[] { true, false })
			{
				GUI.BeginPass(layout);
				foreach (MonoBehaviour mb in drawing)
					if (Running(mb)) Call(mb, "OnGUI");
			}

			EndFrame();
		}

		private static void EndFrame()
		{
			foreach (KeyValuePair<float, Object> pair in destroyQueue.ToArray())
				if (Time.time >= pair.Key - 1e-5f)
				{
					destroyQueue.Remove(pair);
					DestroyNow(pair.Value);
				}
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				AsyncOperation op = levelOperation;
				levelToLoad = null;
				LoadLevelNow(level);
				op.isDone = true;
			}
		}

		private static bool Running(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awake && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		private static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		// ---------------------------------------------------------------------------------
		// Input from the host

		/// <summary>A press at a screen point (pixels, origin bottom left), seen by the next frame.</summary>
		public static void PointerDown(Vector2 position) { Input.Press(position, TouchPhase.Began); }

		public static void PointerMove(Vector2 position) { Input.Press(position, TouchPhase.Moved); }

		public static void PointerUp(Vector2 position) { Input.Press(position, TouchPhase.Ended); }

		public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); }

		/// <summary>A tap: the press in one frame, the release in the next.</summary>
		public static void Tap(Vector2 position, float deltaTime)
		{
			PointerDown(position);
			Step(deltaTime);
			PointerUp(position);
			Step(deltaTime);
		}

		/// <summary>Runs frames until the given seconds have passed.</summary>
		public static void Wait(float seconds, float deltaTime)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-5f && !QuitRequested) Step(deltaTime);
		}

		/// <summary>The screen rectangle of an object's GUI element or collider, or null.</summary>
		public static Rect? ScreenRect(GameObject go)
		{
			GUIElement element = go.GetComponent<GUIElement>();
			if (element != null) return element.GetScreenRect();
			Collider col = go.GetComponent<Collider>();
			Renderer ren = go.GetComponent<Renderer>();
			Camera cam = Camera.main;
			if (cam == null || (col == null && ren == null)) return null;
			Bounds b = col != null ? col.Box : ren.bounds;
			Vector3 min = cam.WorldToScreenPoint(b.min), max = cam.WorldToScreenPoint(b.max);
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}
	}
}
