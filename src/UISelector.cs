/*
 * Base for left/right option pickers. Start wires the two arrow buttons and the Select, Deselect
 * and Submit triggers, then calls Setup. While selected, Update reads the horizontal axis or a
 * pending click and highlights the matching arrow. At most once per 1/actionsPerSecond it steps
 * activeIndex and calls Next or Prev. lastActiveIndex holds the committed value.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class UISelector : MonoBehaviour
{
	public MenuAudio menuAudio;

	public MenuManager menuManager;

	public UnityEngine.UI.Button positive;

	public UnityEngine.UI.Button negative;

	protected bool selected;

	protected bool pressed;

	protected Text text;

	protected int activeIndex;

	protected int lastActiveIndex;

	private float nextAction;

	/// <summary>
	/// A pending button press as +1 or -1. It stands in for the axis when the axis reads zero and
	/// is cleared on every selected frame.
	/// </summary>
	protected float click;

	private Color highlightColor;

	private Color normalColor;

	protected abstract void Setup();

	protected abstract void SetText();

	private void Start()
	{
		if (positive == null)
		{
			positive = base.transform.FindChild("positive").GetComponent<UnityEngine.UI.Button>();
		}
		if (negative == null)
		{
			negative = base.transform.FindChild("negative").GetComponent<UnityEngine.UI.Button>();
		}
		highlightColor = positive.colors.highlightedColor;
		normalColor = positive.colors.normalColor;
		positive.onClick.AddListener(delegate
		{
			selected = true;
			menuManager.Select(base.gameObject);
			click = 1f;
		});
		negative.onClick.AddListener(delegate
		{
			selected = true;
			menuManager.Select(base.gameObject);
			click = -1f;
		});
		text = base.transform.GetComponentInChildren<Text>();
		// Setup runs before lastActiveIndex is copied, so the index the subclass picks becomes the
		// committed value.
		Setup();
		EventHelper eventHelper = new EventHelper(GetComponent<EventTrigger>());
		eventHelper.AddListener(EventTriggerType.Select, Select);
		// Submit runs first, so leaving the control keeps the shown value; Deselect then restores
		// lastActiveIndex, which now equals it.
		eventHelper.AddListener(EventTriggerType.Deselect, delegate
		{
			Submit();
			Deselect();
		});
		eventHelper.AddListener(EventTriggerType.Submit, Submit);
		lastActiveIndex = activeIndex;
	}

	private void OnDisable()
	{
		Deselect();
	}

	protected virtual void Select(BaseEventData e = null)
	{
		lastActiveIndex = activeIndex;
		selected = true;
	}

	protected virtual void Deselect(BaseEventData e = null)
	{
		activeIndex = lastActiveIndex;
		SetText();
		selected = false;
	}

	protected virtual void Submit(BaseEventData e = null)
	{
		SetText();
		lastActiveIndex = activeIndex;
	}

	protected virtual void Next()
	{
		SetText();
		menuAudio.PlayUpRaw();
	}

	protected virtual void Prev()
	{
		SetText();
		menuAudio.PlayDownRaw();
	}

	private void SetAllColors(UnityEngine.UI.Button btn, Color color)
	{
		ColorBlock colors = btn.colors;
		colors.normalColor = color;
		colors.highlightedColor = color;
		colors.disabledColor = color;
		colors.pressedColor = color;
		btn.colors = colors;
	}

	protected virtual void Update()
	{
		if (!selected)
		{
			return;
		}
		float time = Time.unscaledTime;
		float horizontal = InBetweenInputModule.GetAxesRaw(InBetweenInputModule.hAxes);
		horizontal = ((horizontal == 0f) ? click : horizontal);
		bool shouldAct = false;
		if (horizontal != 0f)
		{
			// A held axis steps once per interval, e.g. every 0.2 s at 5 actions per second; the
			// arrow highlight still updates every frame.
			shouldAct = time > nextAction;
			if (horizontal > 0f)
			{
				SetAllColors(positive, highlightColor);
				SetAllColors(negative, normalColor);
			}
			else
			{
				SetAllColors(negative, highlightColor);
				SetAllColors(positive, normalColor);
			}
		}
		else
		{
			SetAllColors(positive, normalColor);
			SetAllColors(negative, normalColor);
		}
		if (!shouldAct)
		{
			click = 0f;
			return;
		}
		// activeIndex is changed before Next or Prev and is not bounded here; subclasses must wrap
		// it.
		if (horizontal > 0f)
		{
			activeIndex++;
			Next();
		}
		else
		{
			activeIndex--;
			Prev();
		}
		click = 0f;
		nextAction = time + 1f / InBetweenInputModule.actionsPerSecond;
	}
}
