/*
 * Option selector that cycles through the names of the KeyLayoutData.Types enum. Setup makes sure
 * KeyLayoutInspector is initialised and points activeIndex at the current layout. Next and Prev
 * wrap the index and then Submit, so each step applies the layout at once.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.EventSystems;

public class UIKeyLayoutSelector : UISelector
{
    private string[] layoutNames;

    protected override void Setup()
    {
        if (!KeyLayoutInspector.isInitialized)
        {
            KeyLayoutInspector.Initialize();
        }

        text.text = KeyLayoutInspector.currentType.ToString();
        layoutNames = Enum.GetNames(typeof(KeyLayoutData.Types));

        //set up the indices
        for (int i = 0; i < layoutNames.Length; i++)
        {
            // Matching is done on the enum name text. If no name matches, activeIndex keeps its
            // previous value.
            if (text.text == layoutNames[i])
            {
                activeIndex = i;
                break;
            }
        }
    }

    protected override void SetText()
    {
        text.text = layoutNames[activeIndex];
    }

    protected override void Deselect(BaseEventData e = null)
    {
        base.Deselect(e);
        // The label is restored only after the inspector exists, because SetText reads
        // layoutNames, which Setup fills.
        if (KeyLayoutInspector.isInitialized)
        {
            SetText();
        }
    }

    protected override void Submit(BaseEventData e = null)
    {
        // The name at activeIndex is compared with each registered layout. If none matches, no
        // layout changes and base.Submit is not called.
        foreach (KeyValuePair<KeyLayoutData.Types, KeyLayout> layoutType in KeyLayoutData.layouts)
        {
            if (layoutType.Key.ToString() == layoutNames[activeIndex])
            {
                KeyLayoutInspector.ChangeCurrentLayout(layoutType.Key);
                base.Submit(e);
                break;
            }
        }
    }

    protected override void Next()
    {
        //go through the layouts
        if (activeIndex > layoutNames.Length - 1)
            activeIndex = 0;

        Submit();
        base.Next();
    }

    protected override void Prev()
    {
        //go through the layouts
        if (activeIndex < 0)
        {
            // A negative index wraps to the last layout. With 3 layouts, -1 becomes 2.
            activeIndex = layoutNames.Length - 1;
        }

        Submit();
        base.Prev();
    }
}
