// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): the parts of a
// GameObject, and the scripts with their coroutines, invokes and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Components forward their GameObject members to the owner. Behaviour sends OnEnable or
	/// OnDisable through Host only once the script is awake and active, and MonoBehaviour leaves
	/// its coroutines and invokes to Host. For Instantiate, CopyFrom passes each copied field
	/// through Remap, which turns references into the copied hierarchy into their copies.
	/// </summary>
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner != null ? owner.name : base.name; }
			set { if (owner != null) owner.name = value; else base.name = value; }
		}

		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public GUIText guiText { get { return owner.guiText; } }
		public Animation animation { get { return owner.animation; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }

		internal virtual void OnAttach() { }

		/// <summary>
		/// Copies this kind of component's settings for Instantiate. Engine parts copy every field;
		/// scripts copy what the inspector would: public fields and [SerializeField] ones. References
		/// into the copied hierarchy point at their copies.
		/// </summary>
		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			bool script = this is MonoBehaviour;
			for (Type t = GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(this, Remap(f.GetValue(source), map));
				}
			}
			Behaviour b = this as Behaviour;
			if (b != null) b.enabled = ((Behaviour)source).enabled;
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Array array = value as Array;
			// Value-type arrays and serializable class instances come back as the same object,
			// shared by the copy and the original, where Unity gives the copy its own.
			if (array != null && !array.GetType().GetElementType().IsValueType)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;
		internal bool awake;
		internal bool enabledCalled;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awake && gameObject.activeInHierarchy) Host.Enable(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : new object[0];
			return StartCoroutine((IEnumerator)m.Invoke(this, args));
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public void StopAllCoroutines() { Host.StopCoroutines(this, co => true); }

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Host.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }

		public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
	}
}
