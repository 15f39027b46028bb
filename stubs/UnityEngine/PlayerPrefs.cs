// Stand-in for UnityEngine.PlayerPrefs: the preferences live in a file in Application.persistentDataPath,
// written on Save and when the game quits.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// Loaded from the text file on first use and kept in memory; Unity itself keeps
		/// preferences in each platform's own store, such as the Windows registry or a plist on
		/// macOS.
		/// </summary>
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						string v = f[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
						if (f[0] == "int") values[f[1]] = int.Parse(v, CultureInfo.InvariantCulture);
						else if (f[0] == "float") values[f[1]] = float.Parse(v, CultureInfo.InvariantCulture);
						else values[f[1]] = v;
					}
				return values;
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Values)
			{
				string type = p.Value is int ? "int" : p.Value is float ? "float" : "string";
				string v = System.Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
				sb.Append(type).Append('\t').Append(p.Key).Append('\t').Append(v).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int fallback) { return Values.TryGetValue(key, out object v) && v is int i ? i : fallback; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float fallback) { return Values.TryGetValue(key, out object v) && v is float f ? f : fallback; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string fallback) { return Values.TryGetValue(key, out object v) && v is string s ? s : fallback; }
	}
}
