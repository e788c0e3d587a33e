// Stand-in for the Unity engine's UnityEngine.Events (UnityEvent, UnityAction), written for this project.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// A call wired on the prefab (as in the inspector): method by name on target; Instantiate points target at the copy.
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public object argument;
		public bool hasArgument;
	}

	public abstract class UnityEventBase
	{
		[SerializeField]
		private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		// Wires target.methodName() (or methodName(argument)) like an inspector entry.
		internal void AddPersistentListener(Object target, string methodName)
		{
			m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
		}

		internal void AddPersistentListener(Object target, string methodName, object argument)
		{
			m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });
		}

		protected void InvokePersistent(object[] dynamicArgs)
		{
			foreach (PersistentCall c in m_PersistentCalls.ToArray())
			{
				if (c.target == null)
					continue;
				object[] args = c.hasArgument ? new object[] { c.argument } : dynamicArgs;
				MethodInfo m = EngineHost.FindMethod(c.target.GetType(), c.methodName, args.Length);
				try
				{
					m.Invoke(c.target, args);
				}
				catch (TargetInvocationException e)
				{
					// The handler's own exception, as a direct call would throw it.
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		// Runtime listeners, as in Unity, are not copied by Instantiate.
		[NonSerialized]
		private List<UnityAction> m_Calls;
		private List<UnityAction> calls { get { return m_Calls ?? (m_Calls = new List<UnityAction>()); } }
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke()
		{
			InvokePersistent(new object[0]);
			foreach (UnityAction c in calls.ToArray())
				c();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized]
		private List<UnityAction<T0>> m_Calls;
		private List<UnityAction<T0>> calls { get { return m_Calls ?? (m_Calls = new List<UnityAction<T0>>()); } }
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0)
		{
			InvokePersistent(new object[] { arg0 });
			foreach (UnityAction<T0> c in calls.ToArray())
				c(arg0);
		}
	}
}
