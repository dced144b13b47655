// Stand-in for the Unity engine (UnityEngine.Transform): position, rotation and scale of an
// object, local to its parent, and the hierarchy of children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// As in Unity, the object keeps its place in the world under its new parent.
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				SetParentRaw(value);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = value != null ? value.lossyScale : Vector3.one;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
		}

		internal void SetParentRaw(Transform value)
		{
			bool before = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			if (before != gameObject.activeInHierarchy) Host.ActivityChanged(gameObject);
		}

		private static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			// Multiplies scales axis by axis and ignores rotation; Unity's lossyScale allows for
			// rotated parents, so the two differ under a turned, unevenly scaled parent.
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
		}

		/// <summary>Turns by euler angles in degrees, about the object's own axes.</summary>
		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
		/// a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A child by name, or a descendant by a path of names such as "A/B".</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
					if (child.gameObject.name == part) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Transform t = (Transform)source;
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
		}
	}
}
