// Stand-in for the Unity engine (UnityEngine.Resources): loads assets from files under
// Host.ResourcesFolder instead of from the built game.
//
// The rule of Resources.Load(path): path is a Unity resource path, '/' separated and without an
// extension. The file whose path under Host.ResourcesFolder, without its extension, equals path is
// loaded by its extension:
//   .txt .json .bytes .xml  -> TextAsset (name = file name without extension)
//   .png                    -> Texture2D decoded with LoadImage
//   .wav                    -> AudioClip (16-bit PCM RIFF)
// When there is no such file (a file with another extension counts as none), missing art and sound
// are blank placeholders, never null:
//   a path naming a sound folder (it contains "sound", "sonido" or "audio", any case)
//                           -> AudioClip of 1 second of silence, 44100 Hz, mono
//   any other path          -> Texture2D of 64x64 transparent pixels
// and both are named after the last part of the path. A .png or .wav that cannot be read gives the
// same placeholder. Only a null or empty path gives null. The same path gives the same object
// until UnloadUnusedAssets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (path == null) return null;
			path = path.Replace('\\', '/').Trim('/');
			if (path.Length == 0) return null;

			string key = Host.ResourcesFolder + "\n" + path;
			Object asset;
			if (loaded.TryGetValue(key, out asset) && Object.IsAlive(asset)) return asset;
			asset = LoadFile(path);
			loaded[key] = asset;
			return asset;
		}

		/// <summary>Frees what nothing uses in Unity; here it forgets the loaded assets, so the next Load reads the file again.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			loaded.Clear();
			AsyncOperation operation = new AsyncOperation();
			operation.isDone = true;
			return operation;
		}

		private static Object LoadFile(string path)
		{
			int slash = path.LastIndexOf('/');
			string name = path.Substring(slash + 1);
			string file = FindFile(path);
			string extension = file == null ? "" : Path.GetExtension(file).ToLowerInvariant();

			switch (extension)
			{
				case ".txt":
				case ".json":
				case ".bytes":
				case ".xml":
					return new TextAsset(name, File.ReadAllText(file, Encoding.UTF8));
				case ".png":
					Texture2D texture = new Texture2D(2, 2);
					if (texture.LoadImage(File.ReadAllBytes(file)))
					{
						texture.name = name;
						return texture;
					}
					break;
				case ".wav":
					AudioClip clip = ReadWav(name, File.ReadAllBytes(file));
					if (clip != null) return clip;
					break;
			}
			return Placeholder(path, name);
		}

		private static Object Placeholder(string path, string name)
		{
			string lower = path.ToLowerInvariant();
			if (lower.Contains("sound") || lower.Contains("sonido") || lower.Contains("audio"))
				return new AudioClip(name, 44100, 1, 44100, null);
			Texture2D texture = new Texture2D(64, 64);
			texture.name = name;
			return texture;
		}

		/// <summary>The file for a resource path: an exact name first, then one that differs only in case.</summary>
		private static string FindFile(string path)
		{
			int slash = path.LastIndexOf('/');
			string folder = Path.Combine(Host.ResourcesFolder, slash < 0 ? "" : path.Substring(0, slash).Replace('/', Path.DirectorySeparatorChar));
			string name = path.Substring(slash + 1);
			if (!Directory.Exists(folder)) return null;

			string[] files = Directory.GetFiles(folder);
			Array.Sort(files, StringComparer.Ordinal);
			string[] known = { ".txt", ".json", ".bytes", ".xml", ".png", ".wav" };
			foreach (StringComparison comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
				foreach (string file in files)
					if (string.Equals(Path.GetFileNameWithoutExtension(file), name, comparison)
						&& Array.IndexOf(known, Path.GetExtension(file).ToLowerInvariant()) >= 0)
						return file;
			return null;
		}

		/// <summary>A 16-bit PCM RIFF/WAVE file as an AudioClip, or null when it is anything else.</summary>
		internal static AudioClip ReadWav(string name, byte[] bytes)
		{
			if (bytes.Length < 12 || Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF" || Encoding.ASCII.GetString(bytes, 8, 4) != "WAVE")
				return null;
			int channels = 0, frequency = 0, bits = 0, format = 0;
			int pos = 12;
			while (pos + 8 <= bytes.Length)
			{
				string id = Encoding.ASCII.GetString(bytes, pos, 4);
				int size = BitConverter.ToInt32(bytes, pos + 4);
				int body = pos + 8;
				if (size < 0) return null;
				if (id == "fmt " && size >= 16 && body + 16 <= bytes.Length)
				{
					format = BitConverter.ToUInt16(bytes, body);
					channels = BitConverter.ToUInt16(bytes, body + 2);
					frequency = BitConverter.ToInt32(bytes, body + 4);
					bits = BitConverter.ToUInt16(bytes, body + 14);
				}
				else if (id == "data")
				{
					// 1 is plain PCM; 0xFFFE (extensible) is PCM too when it says 16 bits.
					if ((format != 1 && format != 0xFFFE) || bits != 16 || channels <= 0 || frequency <= 0) return null;
					int available = Math.Min(size, bytes.Length - body);
					int samples = available / (2 * channels);
					if (samples == 0) return null;
					float[] data = new float[samples * channels];
					for (int i = 0; i < data.Length; i++)
						data[i] = BitConverter.ToInt16(bytes, body + i * 2) / 32768f;
					return new AudioClip(name, samples, channels, frequency, data);
				}
				// Chunks are padded to an even length.
				pos = body + size + (size & 1);
			}
			return null;
		}
	}
}
