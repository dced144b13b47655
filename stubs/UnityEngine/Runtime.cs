// Stand-in for the Unity engine: Time, Screen, Application, Debug, the coroutine yield types and
// the inspector attributes. The host sets the clock, the screen and the platform.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		/// <summary>
		/// Plain fields the host and tests may assign; in Unity, Screen.width and height are
		/// read-only and change through Screen.SetResolution.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
		public static float dpi = 132f;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static string loadedLevelName { get; internal set; }

		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(Host.DataFolder, "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name) { Host.RequestLevel(name); }

		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLevel(name); }

		/// <summary>
		/// Only records and prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Host.OpenedUrls.Add(url);
			Host.Print("[open] " + url);
		}

		public static void Quit()
		{
			Host.QuitRequested = true;
			Host.Print("[quit]");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Host.Log.Add(line);
			Host.Print(line);
		}

		/// <summary>
		/// Both log a plain line with a text prefix; Unity keeps the message as given and marks the
		/// entry as a warning or error instead.
		/// </summary>
		public static void LogWarning(object message) { Log("Warning: " + message); }

		public static void LogError(object message) { Log("Error: " + message); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>What a coroutine can wait for; the engine asks keepWaiting each frame.</summary>
	public class YieldInstruction
	{
		internal virtual bool keepWaiting { get { return false; } }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly System.Collections.Generic.Stack<System.Collections.IEnumerator> stack = new System.Collections.Generic.Stack<System.Collections.IEnumerator>();
		internal bool done;
		internal object waitFor;
		internal float waitUntil;
		internal int waitFrame;

		internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal override bool keepWaiting { get { return !done; } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }

		internal override bool keepWaiting { get { return !isDone; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}
}
