using System;
using UnityEngine;

namespace SceneLoader
{
	/// <summary>
	/// Loads a scene by build index or name; its persistent "SceneLoader" object calls the callback
	/// once the scene is loaded.
	/// </summary>
	public class Loader : MonoBehaviour
	{
		static Loader instance;
		Action onLoaded;

		public static void Load(int sceneId, Action onLoaded = null)
		{
			Begin(onLoaded);
			Application.LoadLevel(sceneId);
		}

		public static void Load(string sceneName, Action onLoaded = null)
		{
			Begin(onLoaded);
			Application.LoadLevel(sceneName);
		}

		static void Begin(Action onLoaded)
		{
			if(instance == null)
			{
				GameObject go = new GameObject("SceneLoader");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<Loader>();
			}
			instance.onLoaded = onLoaded;
		}

		void OnLevelWasLoaded(int level)
		{
			Action callback = onLoaded;
			onLoaded = null;
			if(callback != null)
			{
				callback();
			}
		}
	}
}
