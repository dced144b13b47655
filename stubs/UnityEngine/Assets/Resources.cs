// Stand-in for the Unity engine (UnityEngine.Resources): loads assets from files under
// Host.ResourcesFolder instead of from the built game. A path (without an extension) whose .json or
// .txt file exists there is a TextAsset. Missing art and sound are blank placeholders, named after
// the last part of the path: a path naming a sound folder ("sound", "sonido" or "audio") gives 1 s
// of silence, any other a transparent 64x64 texture.
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			foreach (string extension in new[] { ".json", ".txt" })
			{
				string file = Path.Combine(Host.ResourcesFolder, path + extension);
				if (File.Exists(file)) return new TextAsset(name, File.ReadAllText(file));
			}
			string lower = path.ToLowerInvariant();
			if (lower.Contains("sound") || lower.Contains("sonido") || lower.Contains("audio"))
				return new AudioClip(name, 44100, 1, 44100, null);
			Texture2D texture = new Texture2D(64, 64);
			texture.name = name;
			return texture;
		}

		/// <summary>Frees what nothing uses in Unity; nothing to do here.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { isDone = true };
		}
	}
}
