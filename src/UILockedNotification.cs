/*
 * Text overlay that shows how many levels remain to clear, shown and hidden through its
 * CanvasGroup alpha rather than by deactivating the object. The static Show and Hide act on the
 * most recently awoken instance and do nothing before any Awake has run.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class UILockedNotification : MonoBehaviour
{
	public Text textObject;

	public bool uppercase;

	public string keyClear = string.Empty;

	public string keySingular = string.Empty;

	public string keyPlural = string.Empty;

	private CanvasGroup canvasGroup;

	private static UILockedNotification instance;

	private void Awake()
	{
		instance = this;
		if (textObject == null)
		{
			instance.textObject = base.transform.GetComponent<Text>();
		}
		instance.canvasGroup = GetComponent<CanvasGroup>();
		Hide();
	}

	public static void Show(int levelsLeft)
	{
		if (instance == null)
		{
			return;
		}
		instance.canvasGroup.alpha = 1f;
		instance.textObject.text = string.Empty;
		// The text is built only when all three keys are set; otherwise the group becomes visible
		// with empty text. Example: levelsLeft 1 gives the clear text, a space, "1 " and the
		// singular text; 3 uses the plural text.
		if (!string.IsNullOrEmpty(instance.keyClear) && !string.IsNullOrEmpty(instance.keySingular) && !string.IsNullOrEmpty(instance.keyPlural))
		{
			string text = LanguageSystem.Instance.languageValues[instance.keyClear];
			instance.textObject.text += text + " ";
			if (levelsLeft == 1)
			{
				text = LanguageSystem.Instance.languageValues[instance.keySingular];
			}
			else
			{
				text = LanguageSystem.Instance.languageValues[instance.keyPlural];
			}
			instance.textObject.text += levelsLeft + " " + text;
			if (instance.uppercase)
			{
				instance.textObject.text = instance.textObject.text.ToUpper();
			}
		}
	}

	private void OnEnable()
	{
		Hide();
	}

	private void OnDisable()
	{
		Hide();
	}

	public static void Hide()
	{
		if (instance != null)
		{
			instance.canvasGroup.alpha = 0f;
		}
	}
}
