/*
 * Makes a UI button switch the game language: a click passes languageCode to LanguageSystem, and
 * on start the native names of the supported languages are logged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ChangeLanguage:MonoBehaviour{
	public string languageCode;
	UnityEngine.UI.Button btn;
	void Awake(){
		// Expects a Button on this same object.
		btn = transform.GetComponent<UnityEngine.UI.Button>();
		btn.onClick.AddListener(()=>{
			LanguageSystem.Instance.ChangeLanguage(languageCode);
		});
	}
	// Use this for initialization
	void Start (){
		List<SmartCultureInfo> languages = LanguageSystem.Instance.languages;
		foreach(SmartCultureInfo sci in languages){
			Debug.Log(sci.nativeName);
		}
	}
	
	// Update is called once per frame
	void Update (){
	
	}
}
