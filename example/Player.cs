// The console player: it does the host's part of Unity for the app's scripts. It loads each level
// by building the objects that level's scripts look up (Levels.cs and the Level*.cs files), steps
// frames and reads typed commands, one a line:
//   tap NAME | tap X Y | drag NAME X Y | key KEYCODE | open LEVEL | wait SECONDS | show | quit
// It prints Debug.Log lines, each level change and each opened address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class Player
{
	/// <summary>The length of one frame, in seconds.</summary>
	public const float Frame = 1f / 30f;

	/// <summary>Frames run after each command, so that what it started (a level load) has happened.</summary>
	private const int SettleFrames = 3;

	/// <summary>A player as a desktop, or as a touch device: its taps and drags then arrive as touches.</summary>
	public Player(string dataFolder, bool touch = false)
	{
		Application.platform = touch ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Host.DataFolder = dataFolder;
		Directory.CreateDirectory(dataFolder);
		Host.Reset();
		Host.LevelBuilder = Levels.Build;
	}

	/// <summary>Loads the first level and lets the splash start the app.</summary>
	public void Boot()
	{
		Host.LoadLevelNow(Levels.First);
		GameObject.Find("SCStartScreen").SendMessage("Run");
		Settle();
	}

	public string Level { get { return Application.loadedLevelName; } }

	/// <summary>Runs one command line; false once the app has quit.</summary>
	public bool Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return !Host.QuitRequested;
		switch (words[0])
		{
			case "tap":
				if (words.Length == 3 && IsNumber(words[1]) && IsNumber(words[2]))
					Host.Tap(new Vector2(Number(words[1]), Number(words[2])), Frame);
				else
					Host.Tap(Centre(string.Join(" ", words, 1, words.Length - 1)), Frame);
				break;
			case "drag":
				Drag(Centre(string.Join(" ", words, 1, words.Length - 3)), new Vector2(Number(words[words.Length - 2]), Number(words[words.Length - 1])));
				break;
			case "key":
				Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Host.Step(Frame);
				break;
			case "open":
				Application.LoadLevel(words[1]);
				break;
			case "wait":
				Host.Wait(Number(words[1]), Frame);
				break;
			case "show":
				Console.Write(Show());
				break;
			case "quit":
				Host.QuitRequested = true;
				break;
			default:
				Console.WriteLine("? " + line);
				break;
		}
		Settle();
		return !Host.QuitRequested;
	}

	private static void Settle()
	{
		for (int i = 0; i < SettleFrames && !Host.QuitRequested; i++) Host.Step(Frame);
	}

	/// <summary>Press at one point, move there in a few frames, release.</summary>
	private static void Drag(Vector2 from, Vector2 to)
	{
		const int steps = 10;
		Host.PointerDown(from);
		Host.Step(Frame);
		for (int i = 1; i <= steps; i++)
		{
			Host.PointerMove(Vector2.Lerp(from, to, i / (float)steps));
			Host.Step(Frame);
		}
		Host.PointerUp(to);
		Host.Step(Frame);
	}

	/// <summary>The screen centre of an active object's GUI element, collider or renderer.</summary>
	public static Vector2 Centre(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object named " + name);
		Rect? rect = Host.ScreenRect(go);
		if (rect == null) throw new ArgumentException(name + " has nothing to tap");
		return new Vector2(rect.Value.x + rect.Value.width / 2f, rect.Value.y + rect.Value.height / 2f);
	}

	/// <summary>The level's name, then its visible buttons, texts (with their text) and objects to tap.</summary>
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("level " + Level);
		foreach (Component c in Host.LiveComponents())
		{
			if (!c.gameObject.activeInHierarchy) continue;
			GUITexture texture = c as GUITexture;
			GUIText text = c as GUIText;
			TextMesh mesh = c as TextMesh;
			if (texture != null && texture.enabled && texture.color.a > 0) sb.AppendLine("button " + c.name);
			else if (text != null && text.enabled && text.color.a > 0) sb.AppendLine("text " + c.name + ": " + text.text);
			else if (mesh != null && (c.renderer == null || c.renderer.enabled) && mesh.color.a > 0) sb.AppendLine("text " + c.name + ": " + mesh.text);
			else if (c is Collider && ((Collider)c).enabled && c.renderer != null && c.renderer.enabled && c.renderer.material.color.a > 0) sb.AppendLine("object " + c.name);
		}
		foreach (string shown in Host.GuiShown) sb.AppendLine(shown);
		return sb.ToString();
	}

	private static bool IsNumber(string word)
	{
		float value;
		return float.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
	}

	private static float Number(string word)
	{
		return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static void Main(string[] args)
	{
		string data = args.Length > 1 && args[0] == "--data" ? args[1] : Path.Combine(Path.GetTempPath(), "tale-player");
		// --gallery: the gallery's list of tales comes from the stand-in server (stubs/GalleryServer).
		if (Array.IndexOf(args, "--gallery") >= 0) MenuGallery.URL_DATA = new GalleryServer().Address + "news/stories.php?id=";
		// --touch: the player runs as a touch device, for the levels that read touches only.
		Player player = new Player(data, Array.IndexOf(args, "--touch") >= 0);
		player.Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!player.Execute(line)) break;
			}
			catch (ArgumentException e)
			{
				Console.WriteLine("! " + e.Message);
			}
		}
	}
}
