/*
 * Moves a highlight across the V2DemoBtn children with left/right input, wrapping at both ends. An
 * InputIntervalManager throttles the input and calls back into this component, and Update drives
 * it each frame. Each accepted step replays an Animator state on every indicator.
 */
using System;
using System.Linq;
using UnityEngine;

public class ChapterController : MonoBehaviour
{
	public System.Collections.Generic.List<V2DemoBtn> indicators;

	public string[] actionPressedButtons = new string[1] { "Fire" };

	private int pointer;

	private InputIntervalManager intervalManager;

	private void Awake()
	{
		indicators = (from i in GetComponentsInChildren<V2DemoBtn>()
			select i).ToList();
		intervalManager = new InputIntervalManager();
		intervalManager.OnActionPressed = delegate
		{
			Debug.Log("action pressed");
		};
		intervalManager.OnLeftRightPressed = delegate(float v)
		{
			if (v != 0f)
			{
				if (v > 0f)
				{
					// Wrap example: with 3 indicators, pointer 2 plus a right press becomes 0, and
					// pointer 0 plus a left press becomes 2.
					pointer++;
					if (pointer >= indicators.Count)
					{
						pointer = 0;
					}
				}
				else
				{
					pointer--;
					if (pointer < 0)
					{
						pointer = indicators.Count - 1;
					}
				}
				SelectIndicator();
			}
		};
		SelectIndicator();
	}

	private void SelectIndicator()
	{
		for (int i = 0; i < indicators.Count; i++)
		{
			if (i != pointer)
			{
				indicators[i].GetComponent<Animator>().Play("Normal");
			}
			else
			{
				indicators[i].GetComponent<Animator>().Play("Highlighted");
			}
		}
	}

	private void Update()
	{
		intervalManager.Update();
	}
}
