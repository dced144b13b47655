// Stand-in for the Unity engine (UnityEngine.GameObject): a named, tagged object in the level's
// hierarchy that holds components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds a component list whose first entry is its Transform. GetComponent and GetComponents
	/// skip destroyed components, and AddComponent first adds any missing RequireComponent types
	/// and then tells Host. Changes of activity and messages go to Host. Objects that are not
	/// assets register with Host, whose list Find and FindGameObjectsWithTag search.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool isAsset;
		private bool active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		/// <summary>An asset object (a prefab) lives outside the level and runs no script until copied.</summary>
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			tag = "Untagged";
			components.Add(new Transform { gameObject = this });
			if (!asset) Host.Register(this);
		}

		/// <summary>Makes a prefab: an object outside the level, for the host's inspector fields.</summary>
		public static GameObject CreateAsset(string name) { return new GameObject(name, true); }

		public string tag { get; set; }
		public int layer { get; set; }

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf
		{
			get { return active; }
			internal set { active = value; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active) return false;
				Transform parent = transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) Host.ActivityChanged(this);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && IsAlive(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && IsAlive(c)) list.Add((T)c);
			return list.ToArray();
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null) AddComponent(required.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			c.OnAttach();
			Host.Attached(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds a component by its class name, searched in every loaded assembly.</summary>
		public Component AddComponent(string className)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(className);
				if (type != null && typeof(Component).IsAssignableFrom(type)) return AddComponent(type);
			}
			Debug.LogError("AddComponent: no script class named " + className);
			return null;
		}

		public void SendMessage(string methodName)
		{
			Host.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Host.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Host.Send(this, methodName, value, true, options);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>Finds an active object by name, or by a path of names such as "A/B".</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			bool fromRoot = name.StartsWith("/");
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.activeInHierarchy || go.name != path[fromRoot ? 1 : 0]) continue;
				if (fromRoot && go.transform.parent != null) continue;
				Transform t = go.transform;
				for (int i = fromRoot ? 2 : 1; t != null && i < path.Length; i++)
					t = t.Find(path[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			// Any tag is accepted, and a tag that no object carries gives an empty array, where
			// Unity throws for a tag that is not defined in the Tag Manager.
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}
}
