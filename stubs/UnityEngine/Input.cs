// Stand-in for the Unity engine (UnityEngine.Input, Touch): the pointer, touches and keys of the
// current frame, fed by the host. On a touch platform a press is also a touch.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		private static readonly List<KeyValuePair<Vector2, TouchPhase>> pending = new List<KeyValuePair<Vector2, TouchPhase>>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();
		private static bool held, down, up;
		private static Touch[] frameTouches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }

		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }

		public static int touchCount { get { return frameTouches.Length; } }

		/// <summary>
		/// Only button 0 is tracked here, so buttons 1 and 2 always give false, unlike Unity, which
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static bool GetMouseButton(int button) { return button == 0 && (held || down); }

		public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key); }

		internal static void Press(Vector2 position, TouchPhase phase)
		{
			pending.Add(new KeyValuePair<Vector2, TouchPhase>(position, phase));
		}

		/// <summary>Takes the oldest pending pointer event as this frame's.</summary>
		internal static void BeginFrame()
		{
			down = up = false;
			frameKeys.Clear();
			frameKeys.UnionWith(keysDown);
			keysDown.Clear();
			if (pending.Count == 0)
			{
				frameTouches = held && IsTouchPlatform()
					? new[] { new Touch { position = mousePosition, phase = TouchPhase.Stationary } }
					: new Touch[0];
				return;
			}
			KeyValuePair<Vector2, TouchPhase> e = pending[0];
			pending.RemoveAt(0);
			mousePosition = e.Key;
			down = e.Value == TouchPhase.Began;
			up = e.Value == TouchPhase.Ended;
			held = !up;
			// At most one touch is reported per frame, unlike Unity, which lists every finger down
			// at once.
			frameTouches = IsTouchPlatform() ? new[] { new Touch { position = e.Key, phase = e.Value } } : new Touch[0];
		}

		internal static void Clear()
		{
			pending.Clear();
			keysDown.Clear();
			frameKeys.Clear();
			held = down = up = false;
			frameTouches = new Touch[0];
			mousePosition = Vector3.zero;
		}

		private static bool IsTouchPlatform()
		{
			return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
		}
	}
}
