/*
 * Keeps a menu button's Text in step with a localization key. During play it fills the text from
 * LanguageSystem on enable and subscribes to language changes until disabled. In the editor
 * outside play mode it mirrors displayName instead.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIMainMenuButton : MonoBehaviour
{
	public bool shouldListenToEvents;

	private Text text;

	public string key;

	public string displayName;

	private string _displayName;

	public MenuManager menuManager;

	public bool useMenuManager;

	private void OnChange(Dictionary<string, string> languageValues)
	{
		if (!string.IsNullOrEmpty(key))
		{
			ChangeText(languageValues[key]);
		}
	}

	private void OnEnable()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		OnChange(LanguageSystem.Instance.languageValues);
		LanguageSystem.Instance.OnChange += OnChange;
	}

	private void OnDisable()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		if (LanguageSystem.Instance == null)
		{
			return;
		}
		LanguageSystem.Instance.OnChange -= OnChange;
	}

	private void Start()
	{
		if (!Application.isPlaying)
		{
			return;
		}
	}

	private void Awake()
	{
		// Awake runs before OnEnable, so text is already resolved when OnChange first writes to
		// it.
		text = GetComponentInChildren<Text>();
		if (shouldListenToEvents && Application.isPlaying)
		{
			UnityEngine.UI.Button button = GetComponent<UnityEngine.UI.Button>();
			// The click is routed to MenuManager.Select only when both shouldListenToEvents and
			// useMenuManager are set and a Button is present.
			if (button != null && useMenuManager)
			{
				button.onClick.AddListener(delegate
				{
					menuManager.Select(base.transform.gameObject);
				});
			}
		}
	}

	private void ChangeText(string t)
	{
		text.text = t;
	}

	private void Update()
	{
		if (Application.isEditor && !Application.isPlaying)
		{
			// An empty displayName is replaced by key. The cached _displayName then keeps the text
			// from being rewritten every frame until displayName is edited.
			if (string.IsNullOrEmpty(displayName) && displayName != key)
			{
				displayName = key;
				_displayName = displayName;
				ChangeText(displayName);
			}
			else if (displayName != _displayName)
			{
				_displayName = displayName;
				ChangeText(displayName);
			}
		}
	}
}
