// Stand-in for iTween (iTween): moves an object over the engine's frames. Each tween is a component on
// the moved object: it waits its delay, moves with an easing curve, loops if asked, then sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
	public enum EaseType { linear, easeInOutSine, easeOutSine, easeOutBack, easeInBack, easeOutExpo }

	public enum LoopType { none, loop, pingPong }

	private enum Kind { To, By, Add }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves to "x"/"y"/"z" or along "path"; it replaces an earlier MoveTo on the object.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		foreach (Tween other in target.GetComponents<Tween>())
			if (other.kind == Kind.To) other.Finish();
		Launch(target, args, Kind.To);
	}

	/// <summary>Moves by "x"/"y"/"z" in the object's own axes. Tweens by an amount add up.</summary>
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.By); }

	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.Add); }

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		Tween tween = target.AddComponent<Tween>();
		tween.kind = kind;
		foreach (DictionaryEntry e in args) tween.args[((string)e.Key).ToLowerInvariant()] = e.Value;
	}

	private static float Ease(EaseType ease, float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
			default: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
		}
	}

	/// <summary>One tween. Its fields are public so that a copied object goes on with the same tween.</summary>
	private sealed class Tween : MonoBehaviour
	{
		public Kind kind;
		public Hashtable args = new Hashtable();
		public bool done, begun, backwards;
		public float clock, duration, eased;
		public Vector3 amount;
		public Vector3[] points;

		private float Number(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

		private float Delay { get { return Number("delay", 0f); } }

		void Update()
		{
			if (done) return;
			clock += Time.deltaTime;
			if (clock < Delay - 1e-4f) return;
			if (!begun) Begin();
			float t = duration <= 0f ? 1f : Mathf.Clamp01((clock - Delay) / duration);
			if (t > 1f - 1e-4f) t = 1f;
			Apply(Ease(args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo, t));
			if (t >= 1f) Completed();
		}

		/// <summary>Takes the start position once the delay is over, and the length from "time" or "speed".</summary>
		private void Begin()
		{
			begun = true;
			Vector3 from = transform.position;
			float length;
			if (kind == Kind.To)
			{
				Vector3[] path = args["path"] as Vector3[];
				if (path != null)
				{
					points = new Vector3[path.Length + 1];
					points[0] = from;
					path.CopyTo(points, 1);
				}
				else
					points = new[] { from, new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z)) };
				length = 0f;
				for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
			}
			else
			{
				amount = new Vector3(Number("x", 0f), Number("y", 0f), Number("z", 0f));
				length = amount.magnitude;
			}
			duration = args.ContainsKey("speed") ? length / Number("speed", 1f) : Number("time", 1f);
		}

		private void Apply(float e)
		{
			if (kind == Kind.To)
				transform.position = PointAt(backwards ? 1f - e : e);
			else
			{
				transform.position += transform.rotation * (amount * ((e - eased) * (backwards ? -1f : 1f)));
				eased = e;
			}
		}

		/// <summary>The point at a share of the way along the polyline, by distance.</summary>
		private Vector3 PointAt(float share)
		{
			if (share >= 1f) return points[points.Length - 1];
			float length = 0f;
			for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
			float left = Mathf.Max(share, 0f) * length;
			for (int i = 1; i < points.Length; i++)
			{
				float step = Vector3.Distance(points[i - 1], points[i]);
				if (left <= step && step > 0f) return Vector3.Lerp(points[i - 1], points[i], left / step);
				left -= step;
			}
			return points[points.Length - 1];
		}

		/// <summary>At the end of a run: loop or stop, then the oncomplete message.</summary>
		private void Completed()
		{
			LoopType loop = LoopType.none;
			object value = args["looptype"];
			if (value is LoopType) loop = (LoopType)value;
			else if (value != null) loop = (LoopType)Enum.Parse(typeof(LoopType), (string)value, true);

			if (loop == LoopType.none) Finish();
			else
			{
				clock = 0f;
				eased = 0f;
				if (loop == LoopType.pingPong) backwards = !backwards;
				else if (kind == Kind.To) transform.position = points[0];
			}

			string message = args["oncomplete"] as string;
			if (message == null) return;
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage(message, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}

		internal void Finish()
		{
			done = true;
			Destroy(this);
		}
	}
}
