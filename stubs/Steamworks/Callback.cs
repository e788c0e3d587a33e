// Stand-in for the Steamworks API's Callback<T> and GameOverlayActivated_t, written for this project:
// a callback is made but never raised, as there is no overlay.
namespace Steamworks
{
	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		public static Callback<T> Create(DispatchDelegate func)
		{
			return new Callback<T>();
		}
	}
}
