// Stand-in for the Unity engine's BaseInputModule and PointerInputModule, written for this project (the game's modules derive from them).
namespace UnityEngine.EventSystems
{
	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour
	{
		private EventSystem m_EventSystem;
		private AxisEventData m_AxisEventData;
		private BaseEventData m_BaseEventData;

		/// <summary>
		/// Here the EventSystem is fetched on first use. Unity's module caches it in OnEnable and
		/// calls UpdateModules there; this stub leaves that to EventSystem.Update, which runs it
		/// every frame.
		/// </summary>
		protected EventSystem eventSystem
		{
			get { return m_EventSystem != null ? m_EventSystem : (m_EventSystem = GetComponent<EventSystem>()); }
		}

		public abstract void Process();

		protected static MoveDirection DetermineMoveDirection(float x, float y, float deadZone)
		{
			if (new Vector2(x, y).sqrMagnitude < deadZone * deadZone)
				return MoveDirection.None;
			if (Mathf.Abs(x) > Mathf.Abs(y))
				return x > 0 ? MoveDirection.Right : MoveDirection.Left;
			return y > 0 ? MoveDirection.Up : MoveDirection.Down;
		}

		protected virtual AxisEventData GetAxisEventData(float x, float y, float moveDeadZone)
		{
			if (m_AxisEventData == null)
				m_AxisEventData = new AxisEventData(eventSystem);
			m_AxisEventData.Reset();
			m_AxisEventData.moveVector = new Vector2(x, y);
			m_AxisEventData.moveDir = DetermineMoveDirection(x, y, moveDeadZone);
			return m_AxisEventData;
		}

		protected virtual BaseEventData GetBaseEventData()
		{
			if (m_BaseEventData == null)
				m_BaseEventData = new BaseEventData(eventSystem);
			m_BaseEventData.Reset();
			return m_BaseEventData;
		}

		public virtual bool IsModuleSupported() { return true; }

		public virtual bool ShouldActivateModule() { return enabled && gameObject.activeInHierarchy; }

		public virtual void DeactivateModule() { }

		public virtual void ActivateModule() { }
	}

	public abstract class PointerInputModule : BaseInputModule
	{
		// No pointer is tracked by the game's modules, so clearing only drops the selection.
		protected void ClearSelection()
		{
			eventSystem.SetSelectedGameObject(null, GetBaseEventData());
		}
	}
}
