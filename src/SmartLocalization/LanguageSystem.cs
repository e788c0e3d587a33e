/*
 * Wraps the Smart Localization LanguageManager in a persistent singleton that picks the startup
 * language, holds the current text table and rebroadcasts language changes to UI components
 * through OnChange. The first access to Instance creates the object, whose Awake restores the
 * saved language code or else a supported system language; ChangeLanguage saves the choice to
 * PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization{
	/// <summary>
	/// This is the instance for the language system. This instance will live on and keep the languages
	/// </summary>
	public class LanguageSystem : MonoBehaviour {
		public Dictionary<string,string> languageValues;
		public List<SmartCultureInfo> languages;
		public delegate void ChangeEventHandler(Dictionary<string,string> languageValues);
		public ChangeEventHandler OnChange;
		// The only instance for the manager. 
		private static LanguageSystem _instance;
		
		/// <summary>
		/// Set on quit so Instance stops creating new objects and returns null during teardown.
		/// </summary>
		private static bool IsQuitting = false;
		private void OnApplicationQuit() {
			IsQuitting = true;
		}
		
		public static LanguageSystem Instance{
			get{
				if(_instance == null && !IsQuitting){
					var go = new GameObject();
					// AddComponent runs Awake before returning, so Awake sees _instance still null
					// and claims it.
					_instance = go.AddComponent<LanguageSystem>();
					DontDestroyOnLoad(_instance);
					go.name = "LanguageSystem";
				}
				return _instance;
			}
		}
		/// <summary>
		/// Changes the current language
		/// </summary>
		/// <param name="languageCode">Language code.</param>
		public void ChangeLanguage(string languageCode){
			if(LanguageManager.HasInstance){
				LanguageManager.Instance.ChangeLanguage(languageCode);
				PlayerPrefs.SetString("currentLanguageCode",languageCode);
				PlayerPrefs.Save();
			}
		}
		// Gets the active language
		public SmartCultureInfo GetActiveLanguage(){
			if(!LanguageManager.HasInstance)
				return null;
			return LanguageManager.Instance.CurrentlyLoadedCulture;
		}
		
		void Awake (){
			if(_instance == null){
				_instance = this;
			}else if(_instance != this){
				Debug.LogError("Found duplicate LanguageManagers! Removing one of them");
				// Only the duplicate component is removed, not its GameObject.
				Destroy(this);
				return;
			}
			string lang = PlayerPrefs.GetString("currentLanguageCode",string.Empty);
			if(lang == string.Empty){
				SmartCultureInfo cInfo = LanguageManager.Instance.GetSupportedSystemLanguage();
				if(cInfo != null){
					lang = cInfo.languageCode;	
				}
			}
			if(!string.IsNullOrEmpty(lang)){
				LanguageManager.Instance.ChangeLanguage(lang);
			}
			// With no supported languages, languageValues and languages stay null.
			if(LanguageManager.Instance.NumberOfSupportedLanguages > 0){
				languageValues = LanguageManager.Instance.RawTextDatabase;
				languages = LanguageManager.Instance.GetSupportedLanguages();
			}else{
				UnityEngine.Debug.LogError("No languages are created!, Open the Smart Localization plugin at Window->Smart Localization and create your language!");
			}
			LanguageManager.Instance.OnChangeLanguage += OnLanguageChanged;
		}
		
		void OnDestroy(){
			// Drops all subscribers so no UI handler is called after the system is gone.
			OnChange = null;
			if(!LanguageManager.HasInstance)
				return;
			LanguageManager.Instance.OnChangeLanguage -= OnLanguageChanged;
		}
		
		void OnLanguageChanged(LanguageManager languageManager)
		{
			// Refreshes the table before forwarding it, so subscribers and later readers get the
			// same dictionary.
			languageValues = languageManager.RawTextDatabase;
			if(OnChange != null){
				OnChange(languageValues);
			}
		}
	}
}
