using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// The game's Resources folder: each path that the code loads, with the builder of its asset.
public static class GameResources
{
	public static Dictionary<string, Func<Object>> Table()
	{
		Dictionary<string, Func<Object>> table = new Dictionary<string, Func<Object>>
		{
			{ "LevelCollection/LevelCollectionData", LevelCollectionData.Build },
			{ "LevelCollection/PreviewCollectionData", PreviewCollectionData.Build },
			{ "Prefabs/MainMenu", MainMenuPrefab.Build },
			{ "EventSystem", EventSystemPrefab.Build },
			{ "Prefabs/internal/Lighting2DLightingCamera", LevelEffectResources.LightingCamera },
			{ "Prefabs/internal/Lighting2DShadowCamera", LevelEffectResources.ShadowCamera },
			{ "effects/WallCrumble", LevelEffectResources.WallCrumble },
			{ "T_fx_blackWallNoiseAtlas", LevelEffectResources.NoiseTexture },
			{ "Languages/languages", () => LanguageTables.Load("languages") },
			{ "Languages/en", () => LanguageTables.Load("en") },
			{ "Languages/de", () => LanguageTables.Load("de") }
		};
		foreach(KeyValuePair<string, Func<Object>> entry in AudioResources.Entries())
			table.Add(entry.Key, entry.Value);
		return table;
	}
}

/// Sets what a prefab would have saved in its fields, private ones too.
public static class Prefab
{
	public static void Set(object target, string field, object value)
	{
		for(Type type = target.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if(info != null)
			{
				info.SetValue(target, value);
				return;
			}
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}
}
