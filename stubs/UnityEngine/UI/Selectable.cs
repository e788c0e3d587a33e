// Stand-in for the Unity engine's UI controls (Selectable, Navigation, ColorBlock, Button, Slider, Toggle), written for this project: navigation, submit and values work; no drawing.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor;
		public Color highlightedColor;
		public Color pressedColor;
		public Color disabledColor;

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color(1f, 1f, 1f, 1f),
					highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
					pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f),
					disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f)
				};
			}
		}
	}

	[Serializable]
	public struct Navigation
	{
		/// <summary>
		/// Unity also has Horizontal and Vertical modes; only these three exist here, so a slider
		/// is always treated as horizontal.
		/// </summary>
		public enum Mode
		{
			None = 0,
			Automatic = 3,
			Explicit = 4
		}

		public Mode mode;
		public Selectable selectOnUp;
		public Selectable selectOnDown;
		public Selectable selectOnLeft;
		public Selectable selectOnRight;

		public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
	}

	public class Selectable : UIBehaviour, IMoveHandler
	{
		[SerializeField]
		private Navigation m_Navigation = Navigation.defaultNavigation;
		[SerializeField]
		private ColorBlock m_Colors = ColorBlock.defaultColorBlock;

		public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }

		public virtual void Select()
		{
			if (EventSystem.current == null || EventSystem.current.alreadySelecting)
				return;
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		// Nearest interactable selectable whose centre lies in dir, scored by closeness to the line.
		public Selectable FindSelectable(Vector3 dir)
		{
			dir = dir.normalized;
			Vector3 pos = transform.position;
			float maxScore = float.NegativeInfinity;
			Selectable bestPick = null;
			// Offsets run between transform positions and interactability is not checked, while
			// Unity measures from the edge of this selectable's rect and skips targets that are
			// not interactable.
			foreach (Selectable sel in FindObjectsOfType<Selectable>())
			{
				if (sel == this || !sel.IsActive() || sel.navigation.mode == Navigation.Mode.None)
					continue;
				Vector3 v = sel.transform.position - pos;
				float dot = Vector3.Dot(dir, v);
				if (dot <= 0f)
					continue;
				float score = dot / v.sqrMagnitude;
				if (score > maxScore)
				{
					maxScore = score;
					bestPick = sel;
				}
			}
			return bestPick;
		}

		private Selectable Find(Selectable explicitPick, Vector3 dir)
		{
			if (m_Navigation.mode == Navigation.Mode.Explicit)
				return explicitPick;
			return m_Navigation.mode == Navigation.Mode.Automatic ? FindSelectable(dir) : null;
		}

		public virtual Selectable FindSelectableOnLeft() { return Find(m_Navigation.selectOnLeft, Vector3.left); }
		public virtual Selectable FindSelectableOnRight() { return Find(m_Navigation.selectOnRight, Vector3.right); }
		public virtual Selectable FindSelectableOnUp() { return Find(m_Navigation.selectOnUp, Vector3.up); }
		public virtual Selectable FindSelectableOnDown() { return Find(m_Navigation.selectOnDown, Vector3.down); }

		private void Navigate(AxisEventData eventData, Selectable sel)
		{
			if (sel != null && sel.IsActive())
				eventData.selectedObject = sel.gameObject;
		}

		public virtual void OnMove(AxisEventData eventData)
		{
			switch (eventData.moveDir)
			{
				case MoveDirection.Right: Navigate(eventData, FindSelectableOnRight()); break;
				case MoveDirection.Up: Navigate(eventData, FindSelectableOnUp()); break;
				case MoveDirection.Left: Navigate(eventData, FindSelectableOnLeft()); break;
				case MoveDirection.Down: Navigate(eventData, FindSelectableOnDown()); break;
			}
		}
	}

	public class Button : Selectable, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField]
		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }

		private void Press()
		{
			// Only IsActive gates the press here; Unity's Button also requires IsInteractable.
			if (IsActive())
				m_OnClick.Invoke();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			Press();
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField]
		private float m_MinValue = 0f;
		[SerializeField]
		private float m_MaxValue = 1f;
		[SerializeField]
		private float m_Value;
		[SerializeField]
		private SliderEvent m_OnValueChanged = new SliderEvent();

		public float minValue { get { return m_MinValue; } }
		public float maxValue { get { return m_MaxValue; } }
		public SliderEvent onValueChanged { get { return m_OnValueChanged; } }

		public virtual float value { get { return m_Value; } set { Set(value, true); } }

		public float normalizedValue
		{
			get { return Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, value); }
			set { this.value = Mathf.Lerp(minValue, maxValue, value); }
		}

		/// <summary>
		/// With no wholeNumbers option a step is always a tenth of the range, e.g. 0.1 on 0..1,
		/// where Unity steps by 1 for whole-number sliders.
		/// </summary>
		private float stepSize { get { return (maxValue - minValue) * 0.1f; } }

		protected virtual void Set(float input, bool sendCallback)
		{
			float v = Mathf.Clamp(input, minValue, maxValue);
			if (m_Value == v)
				return;
			m_Value = v;
			if (sendCallback)
				m_OnValueChanged.Invoke(v);
		}

		// A horizontal slider takes left/right itself unless explicit navigation leads elsewhere.
		public override void OnMove(AxisEventData eventData)
		{
			if (!IsActive())
			{
				base.OnMove(eventData);
				return;
			}
			if (eventData.moveDir == MoveDirection.Left && FindSelectableOnLeft() == null)
				Set(value - stepSize, true);
			else if (eventData.moveDir == MoveDirection.Right && FindSelectableOnRight() == null)
				Set(value + stepSize, true);
			else
				base.OnMove(eventData);
		}

		public override Selectable FindSelectableOnLeft()
		{
			return navigation.mode == Navigation.Mode.Automatic ? null : base.FindSelectableOnLeft();
		}

		public override Selectable FindSelectableOnRight()
		{
			return navigation.mode == Navigation.Mode.Automatic ? null : base.FindSelectableOnRight();
		}
	}

	public class Toggle : Selectable, ISubmitHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField]
		private bool m_IsOn;
		[SerializeField]
		private ToggleEvent m_OnValueChanged = new ToggleEvent();

		public ToggleEvent onValueChanged { get { return m_OnValueChanged; } }

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				m_OnValueChanged.Invoke(m_IsOn);
			}
		}

		private void InternalToggle()
		{
			if (IsActive())
				isOn = !isOn;
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			InternalToggle();
		}
	}
}
