/*
 * Header label with a text setter that works in one of two ways. Without useLocalizationSystem it
 * writes the text directly. With it, the text is treated as a key fragment: lowercased, prefixed
 * with keyPrefix, looked up in the SmartLocalization language table and shown in uppercase. While
 * enabled it listens for language changes and repeats the lookup with the stored key.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderElement : MonoBehaviour {
    public Text textUIObject;
    public bool useLocalizationSystem = true;

    private string currentKey = string.Empty;
    public string keyPrefix = "menu.selection.";

    public string text {
        get {
            // With localization on, this returns the translated uppercase text, not the fragment
            // that was set.
            return textUIObject.text;
        }
        set {
            Change(value);
        }
    }

    private void Awake() {
        if (textUIObject == null) {
            textUIObject = GetComponentInChildren<Text>();
        }
    }

    public void StartUpHeader(string name) {
        text = name;
    }

    #region SmartLocalizationBased
    private void OnChange(System.Collections.Generic.Dictionary<string, string> languageValues) {
        // Recovers the fragment by stripping keyPrefix from the stored key. This needs text to
        // have been set at least once, since Substring on the initial empty key throws for a
        // non-empty prefix.
        Change(currentKey.Substring(keyPrefix.Length));
    }

    private void Change(string keyFragment) {
        if (useLocalizationSystem) {
            currentKey = keyPrefix + keyFragment.ToLower();
            // A missing key leaves the old text on screen, while currentKey already holds the new
            // key.
            if (SmartLocalization.LanguageSystem.Instance.languageValues.ContainsKey(currentKey)) {
                textUIObject.text = SmartLocalization.LanguageSystem.Instance.languageValues[currentKey].ToUpper();
            }
        } else {
            textUIObject.text = keyFragment;
        }
    }

    private void OnEnable() {
        if (!useLocalizationSystem) {
            return;
        }
        SmartLocalization.LanguageSystem.Instance.OnChange += OnChange;
    }

    private void OnDisable() {
        if (!useLocalizationSystem) {
            return;
        }

        // OnDisable checks for a null instance here; OnEnable does not.
        if (SmartLocalization.LanguageSystem.Instance == null) {
            return;
        }

        SmartLocalization.LanguageSystem.Instance.OnChange -= OnChange;
    }
    #endregion
}
