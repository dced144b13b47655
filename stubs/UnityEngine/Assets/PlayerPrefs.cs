// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): saved settings, kept in the file
// PlayerPrefs.txt in Host.DataFolder so that they survive a restart. The file is written on every
// change. Each line is one key: its type (i: int, f: float, s: string), the key, a tab and the
// value, with backslash, tab, newline and carriage return escaped as \\ \t \n \r (and a lone
// half of a surrogate pair as \uXXXX), so that any key and string come back as they were.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> table;

		private static string FilePath { get { return Path.Combine(Host.DataFolder, "PlayerPrefs.txt"); } }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Table.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }

		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return Table.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value) { Set(key, value); }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return Table.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static bool HasKey(string key) { return Table.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Table.Remove(key)) Write();
		}

		public static void DeleteAll()
		{
			Table.Clear();
			Write();
		}

		public static void Save() { Write(); }

		/// <summary>Forgets the values in memory, so the next call reads the file again (a restart).</summary>
		internal static void Reload() { table = null; }

		private static void Set(string key, object value)
		{
			if (key == null) throw new ArgumentNullException("key");
			Table[key] = value;
			Write();
		}

		private static Dictionary<string, object> Table
		{
			get
			{
				if (table == null) table = Read();
				return table;
			}
		}

		private static Dictionary<string, object> Read()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return values;
			foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
			{
				int tab = line.IndexOf('\t');
				if (line.Length < 2 || line[1] != ':' || tab < 0) continue;
				string key = Unescape(line.Substring(2, tab - 2));
				string text = Unescape(line.Substring(tab + 1));
				switch (line[0])
				{
					case 'i':
						int i;
						if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) values[key] = i;
						break;
					case 'f':
						float f;
						if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) values[key] = f;
						break;
					case 's':
						values[key] = text;
						break;
				}
			}
			return values;
		}

		private static void Write()
		{
			StringBuilder file = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Table)
			{
				string type, text;
				if (pair.Value is int)
				{
					type = "i";
					text = ((int)pair.Value).ToString(CultureInfo.InvariantCulture);
				}
				else if (pair.Value is float)
				{
					type = "f";
					text = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
				}
				else
				{
					type = "s";
					text = (string)pair.Value;
				}
				file.Append(type).Append(':').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			Directory.CreateDirectory(Host.DataFolder);
			string temporary = FilePath + ".tmp";
			File.WriteAllText(temporary, file.ToString(), new UTF8Encoding(false));
			File.Move(temporary, FilePath, true);
		}

		private static string Escape(string s)
		{
			StringBuilder b = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				switch (c)
				{
					case '\\': b.Append("\\\\"); break;
					case '\t': b.Append("\\t"); break;
					case '\n': b.Append("\\n"); break;
					case '\r': b.Append("\\r"); break;
					default:
						// A lone half of a surrogate pair has no UTF-8 form, so it is written as its code.
						bool paired = char.IsHighSurrogate(c) ? i + 1 < s.Length && char.IsLowSurrogate(s[i + 1])
							: char.IsLowSurrogate(c) ? i > 0 && char.IsHighSurrogate(s[i - 1]) : true;
						if (paired) b.Append(c);
						else b.Append("\\u").Append(((int)c).ToString("X4"));
						break;
				}
			}
			return b.ToString();
		}

		private static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char next = s[++i];
					switch (next)
					{
						case 't': b.Append('\t'); break;
						case 'n': b.Append('\n'); break;
						case 'r': b.Append('\r'); break;
						case 'u':
							if (i + 4 < s.Length)
							{
								b.Append((char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
								i += 4;
							}
							break;
						default: b.Append(next); break;
					}
				}
				else
					b.Append(c);
			}
			return b.ToString();
		}
	}
}
