// Stand-in for the Unity engine (UnityEngine.Camera, Collider, BoxCollider, Rigidbody, Physics):
// an orthographic camera looking along +z, box colliders as world boxes, ray casts, trigger
// messages between overlapping colliders, and bodies moved by their forces (no gravity).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Host.LiveComponents())
				{
					Camera cam = c as Camera;
					if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy && cam.tag == "MainCamera") return cam;
				}
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		private float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				eye.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * Aspect,
				eye.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize,
				eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				((position.x - eye.x) / (2f * orthographicSize * Aspect) + 0.5f) * Screen.width,
				((position.y - eye.y) / (2f * orthographicSize) + 0.5f) * Screen.height,
				position.z - eye.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), Vector3.forward);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>As in Unity, an empty box while the collider or its object is off.</summary>
		public Bounds bounds { get { return enabled && gameObject.activeInHierarchy ? Box : new Bounds(); } }

		/// <summary>The collider's world box, on or off.</summary>
		internal virtual Bounds Box { get { return new Bounds(transform.position, Vector3.zero); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float d;
			if (!Box.IntersectRay(ray, out d) || d > distance) return false;
			hitInfo = new RaycastHit { collider = this, point = ray.GetPoint(d), distance = d };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>As in Unity, a new box fits the renderer already on the object.</summary>
		internal override void OnAttach()
		{
			Renderer r = GetComponent<Renderer>();
			if (r == null) return;
			center = r.LocalBounds.center;
			size = r.LocalBounds.size;
		}

		/// <summary>The world box around the collider's eight corners.</summary>
		internal override Bounds Box
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(corner, size)));
				}
				return b;
			}
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool isKinematic;
		public Vector3 velocity;

		public void AddForce(float x, float y, float z)
		{
			velocity += new Vector3(x, y, z) / mass * Time.fixedDeltaTime;
		}
	}

	public static class Physics
	{
		private static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, Mathf.Infinity);
		}

		/// <summary>The nearest enabled collider of an active object along the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders())
			{
				RaycastHit hit;
				if (c.Raycast(ray, out hit, distance) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		private static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Component c in Host.LiveComponents())
			{
				Collider col = c as Collider;
				if (col != null && col.enabled && col.gameObject.activeInHierarchy) list.Add(col);
			}
			return list;
		}

		/// <summary>One physics step: bodies move, and trigger messages go to both sides of a new overlap.</summary>
		internal static void Simulate(float step)
		{
			foreach (Component c in Host.LiveComponents())
			{
				Rigidbody body = c as Rigidbody;
				if (body != null && !body.isKinematic && body.gameObject.activeInHierarchy)
					body.transform.position += body.velocity * step;
			}
			List<Collider> colliders = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					Host.Send(a.gameObject, "OnTriggerEnter", b, true, SendMessageOptions.DontRequireReceiver);
					Host.Send(b.gameObject, "OnTriggerEnter", a, true, SendMessageOptions.DontRequireReceiver);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
