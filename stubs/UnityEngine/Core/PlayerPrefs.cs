// Stand-in for the Unity engine's PlayerPrefs, written for this project: a key store kept in one text file whose path the host sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> store = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string file;

		// One line per key: type letter, tab, escaped key, tab, escaped value.
		internal static void SetFile(string path)
		{
			file = path;
			store.Clear();
			if (path != null && File.Exists(path))
				Read(path);
			Screen.Restore();
		}

		static void Read(string path)
		{
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3)
					continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				if (p[0] == "i")
					store[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f")
					store[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else
					store[key] = v;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		internal static string Describe()
		{
			var sb = new StringBuilder();
			foreach (var pair in store)
				sb.Append(pair.Key + " = " + Convert.ToString(pair.Value, CultureInfo.InvariantCulture) + "\n");
			return sb.ToString().TrimEnd('\n');
		}

		public static void Save()
		{
			if (file == null)
				return;
			var sb = new StringBuilder();
			foreach (var pair in store)
				sb.Append((pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + "\t" + Escape(pair.Key) + "\t" + Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)) + "\n");
			File.WriteAllText(file, sb.ToString());
		}

		static void Set(string key, object value)
		{
			store[key] = value;
			// Every set and delete rewrites the whole file at once here, whereas Unity keeps
			// changes in memory until Save is called or the application quits.
			Save();
		}
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return store.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteKey(string key)
		{
			store.Remove(key);
			Save();
		}
	}
}
