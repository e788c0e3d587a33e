// Stand-in for the SmartLocalization plug-in's LanguageManager, written for this project: the
// persistent "LanguageManager" singleton. It reads the list "Languages/languages" (lines
// code=nativeName=englishName) and a table "Languages/<code>" (lines key=value) per language.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager : MonoBehaviour
	{
		public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);
		public event ChangeLanguageEventHandler OnChangeLanguage;

		static LanguageManager instance;
		List<SmartCultureInfo> supportedLanguages = new List<SmartCultureInfo>();
		Dictionary<string, string> textDatabase = new Dictionary<string, string>();
		SmartCultureInfo loadedCulture;

		static LanguageManager() { EngineHost.onReset += () => instance = null; }

		public static bool HasInstance { get { return instance != null; } }

		public static LanguageManager Instance
		{
			get
			{
				Instantiate();
				return instance;
			}
		}

		public static void Instantiate()
		{
			if (instance != null)
				return;
			GameObject go = new GameObject("LanguageManager");
			instance = go.AddComponent<LanguageManager>();
			DontDestroyOnLoad(go);
			foreach (string[] parts in Read("languages"))
				instance.supportedLanguages.Add(new SmartCultureInfo(parts[0], parts.Length > 2 ? parts[2] : parts[1], parts[1]));
		}

		// Each "a=b[=c]" line of a Resources text table, split at '='.
		static List<string[]> Read(string name)
		{
			List<string[]> lines = new List<string[]>();
			TextAsset asset = Resources.Load<TextAsset>("Languages/" + name);
			if (asset == null)
			{
				Debug.LogError("LanguageManager: no text table Languages/" + name);
				return lines;
			}
			foreach (string line in asset.text.Split('\n'))
			{
				string[] parts = line.TrimEnd('\r').Split('=');
				if (parts.Length > 1)
					lines.Add(parts);
			}
			return lines;
		}

		public SmartCultureInfo CurrentlyLoadedCulture { get { return loadedCulture; } }
		public int NumberOfSupportedLanguages { get { return supportedLanguages.Count; } }
		public Dictionary<string, string> RawTextDatabase { get { return textDatabase; } }
		public List<SmartCultureInfo> GetSupportedLanguages() { return new List<SmartCultureInfo>(supportedLanguages); }

		// The supported language matching the system's, or null.
		public SmartCultureInfo GetSupportedSystemLanguage()
		{
			string system = Application.systemLanguage.ToString();
			return supportedLanguages.Find(c => string.Equals(c.englishName, system, StringComparison.OrdinalIgnoreCase));
		}

		public void ChangeLanguage(string languageCode)
		{
			SmartCultureInfo culture = supportedLanguages.Find(c => c.languageCode == languageCode);
			if (culture == null)
			{
				Debug.LogError("LanguageManager: language '" + languageCode + "' is not supported");
				return;
			}
			Dictionary<string, string> table = new Dictionary<string, string>();
			foreach (string[] parts in Read(languageCode))
				table[parts[0]] = string.Join("=", parts, 1, parts.Length - 1).Replace("\\n", "\n");
			textDatabase = table;
			loadedCulture = culture;
			if (OnChangeLanguage != null)
				OnChangeLanguage(this);
		}
	}
}
