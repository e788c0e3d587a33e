/*
 * Shows one localized string split across two Text objects, refreshed when enabled and on each
 * language change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class SplitText:MonoBehaviour{
	public Text textObject1,textObject2;
	public bool uppercase;
	public string key = string.Empty;
	void OnChange(Dictionary<string,string> languageValues){
		if(!string.IsNullOrEmpty(key)){
			string text = languageValues[key];
			text = (uppercase)?text.ToUpper():text;
			int len = text.Length;
			// Integer halving gives the extra character of an odd length to the second part, so
			// "HELLO" yields "HE" and "LLO".
			int mLen = len/2;
			string text1 = text.Substring(0, mLen);
			string text2 = text.Substring(mLen);
			textObject1.text = text1;
			textObject2.text = text2;
		}
	}
	void OnEnable(){
		OnChange(LanguageSystem.Instance.languageValues);
		LanguageSystem.Instance.OnChange += OnChange;
	}
	void OnDisable(){
		if(LanguageSystem.Instance == null){
			return;
		}
		LanguageSystem.Instance.OnChange -= OnChange;
	}
}
