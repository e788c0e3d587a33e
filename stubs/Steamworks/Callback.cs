// Stand-in for the Steamworks API's Callback<T> and GameOverlayActivated_t, written for this project:
// registered handlers, run only when the host raises a callback.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		static readonly List<Callback<T>> registered = new List<Callback<T>>();
		DispatchDelegate func;

		public static Callback<T> Create(DispatchDelegate func)
		{
			Callback<T> callback = new Callback<T> { func = func };
			registered.Add(callback);
			return callback;
		}

		// The host's way of raising a Steam event (e.g. the overlay opening).
		internal static void Run(T param)
		{
			foreach (Callback<T> callback in registered.ToArray())
				callback.func(param);
		}

		static Callback() { UnityEngine.EngineHost.onReset += registered.Clear; }
	}
}
