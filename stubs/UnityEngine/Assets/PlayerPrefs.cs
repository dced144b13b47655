// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): saved settings, kept in the file
// PlayerPrefs.json in Host.DataFolder so that they survive a restart. The file is written on every
// change; each value is kept as text led by its type: i for an int, s for a string.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> table;

		private static string FilePath { get { return Path.Combine(Host.DataFolder, "PlayerPrefs.json"); } }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Table.TryGetValue(key, out value) && value[0] == 'i' ? int.Parse(value.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Table.TryGetValue(key, out value) && value[0] == 's' ? value.Substring(1) : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, "s" + value); }

		public static bool HasKey(string key) { return Table.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Table.Remove(key)) Write();
		}

		/// <summary>Forgets the values in memory, so the next call reads the file again (a restart).</summary>
		internal static void Reload() { table = null; }

		private static void Set(string key, string value)
		{
			Table[key] = value;
			Write();
		}

		private static Dictionary<string, string> Table
		{
			get
			{
				if (table == null)
				{
					table = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return table;
			}
		}

		private static void Write()
		{
			Directory.CreateDirectory(Host.DataFolder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Table));
		}
	}
}
