/*
 * Keeps a UI Text showing the localized string for key, filling it when enabled and again on every
 * language change that LanguageSystem broadcasts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ChangeText:MonoBehaviour{
	public Text textObject;
	public bool uppercase;
	public string key = string.Empty;
	// Use this for initialization
	void Awake (){
		if(textObject == null){
			textObject = transform.GetComponent<Text>();
		}
	}
	void OnChange(Dictionary<string,string> languageValues){
		if(!string.IsNullOrEmpty(key)){
			string text = languageValues[key];
			text = (uppercase)?text.ToUpper():text;
			textObject.text = text;
		}
	}
	void OnEnable(){
		OnChange(LanguageSystem.Instance.languageValues);
		LanguageSystem.Instance.OnChange += OnChange;
	}
	void OnDisable(){
		// Instance is null once the application is quitting, so unsubscribing is skipped then.
		if(LanguageSystem.Instance == null){
			return;
		}
		LanguageSystem.Instance.OnChange -= OnChange;
	}
}
