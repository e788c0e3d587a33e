// Stand-in for the Unity engine's Resources, written for this project: assets built once from the table the host hands in.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset;
			if (EngineHost.assets.TryGetValue(path, out asset))
				return asset;
			Func<Object> build;
			if (!EngineHost.resources.TryGetValue(path, out build))
				return null;
			EngineHost.assetBuild++;
			try
			{
				asset = build();
			}
			finally
			{
				EngineHost.assetBuild--;
			}
			EngineHost.assets[path] = asset;
			return asset;
		}

		public static Object Load(string path, Type type)
		{
			Object asset = Load(path);
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
				return go.GetComponent(type);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	}
}
