/*
 * Option selector that cycles through LanguageSystem's language list. Setup finds the index of the
 * active language by code. Next and Prev wrap that index and Submit, which switches the language
 * immediately. The label shows the active language's native name with a capital first letter.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.EventSystems;

public class UILanguageSelector : UISelector
{
    protected override void Setup()
    {
        SmartCultureInfo info = GetActiveLanguage();

        // When the code is found, the index and label are set together. Otherwise both keep their
        // previous state.
        for (int i = 0; i < LanguageSystem.Instance.languages.Count; i++)
        {
            if (LanguageSystem.Instance.languages[i].languageCode == info.languageCode)
            {
                activeIndex = i;
                SetText();
                break;
            }
        }
    }

    protected override void Submit(BaseEventData e = null)
    {
        if (LanguageSystem.Instance == null)
        {
            return;
        }

        // The language is switched by the code at activeIndex.
        LanguageSystem.Instance.ChangeLanguage(LanguageSystem.Instance.languages[activeIndex].languageCode);
        base.Submit(e);
    }

    protected override void SetText()
    {
        if (LanguageSystem.Instance == null)
        {
            return;
        }

        try
        {
            // The label shows the active language, which matches activeIndex once Submit has run.
            // For example, a native name of "español" is shown as "Español".
            char[] chars = GetActiveLanguage().nativeName.ToCharArray();
            chars[0] = Char.ToUpper(chars[0]);
            text.text = new string(chars);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            text.text = string.Empty;
        }
    }

    protected override void Next()
    {
        //go through the languages
        if (activeIndex > LanguageSystem.Instance.languages.Count - 1)
            activeIndex = 0;

        Submit();
        base.Next();
    }

    protected override void Prev()
    {
        //go through the languages
        if (activeIndex < 0)
        {
            // A negative index wraps to the last language.
            activeIndex = LanguageSystem.Instance.languages.Count - 1;
        }

        Submit();
        base.Prev();
    }

    private SmartCultureInfo GetActiveLanguage()
    {
        if (LanguageSystem.Instance == null)
        {
            return null;
        }

        return LanguageSystem.Instance.GetActiveLanguage();
    }
}
