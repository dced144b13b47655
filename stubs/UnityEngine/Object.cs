// Stand-in for the Unity engine (UnityEngine.Object): the base of every engine object, with
// Unity's rule that a destroyed object compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int nextId = 1;
		private readonly int instanceId = nextId++;
		internal bool destroyed;

		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aAlive = IsAlive(a), bAlive = IsAlive(b);
			if (!aAlive || !bAlive) return aAlive == bAlive;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return IsAlive(o); }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && !IsAlive(this); }

		public override int GetHashCode() { return instanceId; }

		/// <summary>
		/// Uses the short type name, giving "Cube (GameObject)", where Unity uses the full one,
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return (name ?? "") + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Host.ScheduleDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target) { Host.KeepOnLoad(target); }

		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Host.LiveComponents())
				if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) return c;
			return null;
		}
	}
}
