// Stand-in for the Unity engine (UnityEngine.Bounds): an axis-aligned box, kept as centre and half-size extents.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 mCenter;
		private Vector3 mExtents;

		public Bounds(Vector3 center, Vector3 size)
		{
			mCenter = center;
			mExtents = size * 0.5f;
		}

		public Vector3 center
		{
			get { return mCenter; }
			set { mCenter = value; }
		}

		public Vector3 size
		{
			get { return mExtents * 2f; }
			set { mExtents = value * 0.5f; }
		}

		public Vector3 extents
		{
			get { return mExtents; }
			set { mExtents = value; }
		}

		public Vector3 min { get { return mCenter - mExtents; } }

		public Vector3 max { get { return mCenter + mExtents; } }

		// Points on the faces count as inside.
		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x
				&& point.y >= lo.y && point.y <= hi.y
				&& point.z >= lo.z && point.z <= hi.z;
		}

		// Boxes that only touch count as intersecting.
		public bool Intersects(Bounds other)
		{
			Vector3 lo = min, hi = max, otherLo = other.min, otherHi = other.max;
			return lo.x <= otherHi.x && hi.x >= otherLo.x
				&& lo.y <= otherHi.y && hi.y >= otherLo.y
				&& lo.z <= otherHi.z && hi.z >= otherLo.z;
		}

		// Slab method. distance is along the ray to where it enters the box; it is negative when the
		// origin is already inside, as in Unity.
		public bool IntersectRay(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			float[] origins = { o.x, o.y, o.z };
			float[] dirs = { d.x, d.y, d.z };
			float[] los = { lo.x, lo.y, lo.z };
			float[] his = { hi.x, hi.y, hi.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dirs[i]) < 1e-8f)
				{
					// Parallel to this slab: a miss unless the origin lies between its planes.
					if (origins[i] < los[i] || origins[i] > his[i]) return false;
					continue;
				}
				float t1 = (los[i] - origins[i]) / dirs[i];
				float t2 = (his[i] - origins[i]) / dirs[i];
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				if (t1 > tNear) tNear = t1;
				if (t2 < tFar) tFar = t2;
				if (tNear > tFar) return false;
			}
			// The box is behind the ray.
			if (tFar < 0f) return false;
			distance = tNear;
			return true;
		}

		// Grows the box just enough to hold the point.
		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			lo = new Vector3(Math.Min(lo.x, point.x), Math.Min(lo.y, point.y), Math.Min(lo.z, point.z));
			hi = new Vector3(Math.Max(hi.x, point.x), Math.Max(hi.y, point.y), Math.Max(hi.z, point.z));
			mExtents = (hi - lo) * 0.5f;
			mCenter = lo + mExtents;
		}

		public void Encapsulate(Bounds bounds)
		{
			Encapsulate(bounds.min);
			Encapsulate(bounds.max);
		}

		public override string ToString() { return "Center: " + mCenter + ", Extents: " + mExtents; }
	}
}
