using System;
using UnityEngine;

namespace SceneLoader
{
	/// <summary>
	/// Loads a scene by build index or name. Its persistent "SceneLoader" object shows the loading
	/// bar meanwhile, then hides it and calls the callback once the scene is loaded.
	/// </summary>
	public class Loader : MonoBehaviour
	{
		static Loader instance;
		// Found while still active: the bar hides itself in its Start.
		UILoadingBar loadingBar;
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
			if(instance.loadingBar == null)
			{
				instance.loadingBar = FindObjectOfType<UILoadingBar>();
			}
			// A bar still active has not run its Start yet (which hides it).
			if(instance.loadingBar != null && !instance.loadingBar.gameObject.activeSelf)
			{
				instance.loadingBar.SetLoadingBarValue(0f);
			}
		}

		void OnLevelWasLoaded(int level)
		{
			if(loadingBar != null && loadingBar.gameObject.activeSelf)
			{
				loadingBar.SetActive(false);
			}
			Action callback = onLoaded;
			onLoaded = null;
			if(callback != null)
			{
				callback();
			}
		}
	}
}
