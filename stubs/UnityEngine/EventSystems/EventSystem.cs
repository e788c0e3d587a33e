// Stand-in for the Unity engine's EventSystem and UIBehaviour, written for this project: keeps the selection and runs the input module each frame.
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();
		private readonly List<BaseInputModule> m_SystemInputModules = new List<BaseInputModule>();
		private BaseInputModule m_CurrentInputModule;
		private GameObject m_CurrentSelected;
		private bool m_SelectionGuard;

		[SerializeField]
		private GameObject m_FirstSelected;
		[SerializeField]
		private bool m_sendNavigationEvents = true;

		public static EventSystem current
		{
			get
			{
				s_EventSystems.RemoveAll(e => e == null);
				return s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
			}
		}

		public bool sendNavigationEvents { get { return m_sendNavigationEvents; } }
		public GameObject firstSelectedGameObject { get { return m_FirstSelected; } set { m_FirstSelected = value; } }
		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
		public bool alreadySelecting { get { return m_SelectionGuard; } }

		public void UpdateModules()
		{
			m_SystemInputModules.Clear();
			foreach (BaseInputModule m in GetComponents<BaseInputModule>())
			{
				if (m.IsActive())
					m_SystemInputModules.Add(m);
			}
		}

		// Deselect goes to the old object, select to the new one.
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard)
			{
				Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
				return;
			}
			m_SelectionGuard = true;
			if (selected != m_CurrentSelected)
			{
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
				m_CurrentSelected = selected;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			}
			m_SelectionGuard = false;
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			SetSelectedGameObject(selected, new BaseEventData(this));
		}

		protected virtual void OnEnable()
		{
			s_EventSystems.Add(this);
		}

		protected virtual void OnDisable()
		{
			if (m_CurrentInputModule != null)
			{
				m_CurrentInputModule.DeactivateModule();
				m_CurrentInputModule = null;
			}
			s_EventSystems.Remove(this);
		}

		private void ChangeEventModule(BaseInputModule module)
		{
			if (m_CurrentInputModule == module)
				return;
			if (m_CurrentInputModule != null)
				m_CurrentInputModule.DeactivateModule();
			if (module != null)
				module.ActivateModule();
			m_CurrentInputModule = module;
		}

		// Only the current system ticks: gather the active modules, update each, switch to the first that asks to activate
		// (or the first supported one when none runs yet), else process the running one.
		protected virtual void Update()
		{
			if (current != this)
				return;
			UpdateModules();
			bool changedModule = false;
			foreach (BaseInputModule m in m_SystemInputModules.ToArray())
			{
				if (m != null && m.IsModuleSupported() && m.ShouldActivateModule())
				{
					if (m_CurrentInputModule != m)
					{
						ChangeEventModule(m);
						changedModule = true;
					}
					break;
				}
			}
			if (m_CurrentInputModule == null)
			{
				foreach (BaseInputModule m in m_SystemInputModules.ToArray())
				{
					if (m != null && m.IsModuleSupported())
					{
						ChangeEventModule(m);
						changedModule = true;
						break;
					}
				}
			}
			if (!changedModule && m_CurrentInputModule != null)
				m_CurrentInputModule.Process();
		}

		internal static void ResetStatics()
		{
			s_EventSystems.Clear();
		}

		// For the host's `show`: the selected UI object and the text of every active Text.
		internal static string Describe()
		{
			StringBuilder sb = new StringBuilder();
			EventSystem es = current;
			GameObject sel = es != null ? es.currentSelectedGameObject : null;
			sb.Append("selected: ").Append(sel != null ? sel.name : "(none)").Append('\n');
			foreach (Text t in FindObjectsOfType<Text>())
			{
				if (t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text))
					sb.Append("text: \"").Append(t.text.Replace("\n", "\\n")).Append("\"\n");
			}
			return sb.ToString();
		}
	}
}
