// Stand-in for the Unity engine's Resources, written for this project: assets built once from the table the host hands in.
using System;
using System.Collections.Generic;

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

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type)
		{
			string prefix = path.TrimEnd('/') + "/";
			var list = new List<Object>();
			foreach (string key in EngineHost.resources.Keys)
				if (path.Length == 0 || key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || string.Equals(key, path, StringComparison.OrdinalIgnoreCase))
				{
					Object o = Load(key, type);
					if (o != null)
						list.Add(o);
				}
			Array arr = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++)
				arr.SetValue(list[i], i);
			return (Object[])arr;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return (T[])LoadAll(path, typeof(T)); }
	}
}
