/*
 * Builds a new path-to-builder table on every call. Fixed entries cover the level data, the menu
 * and event system prefabs, lighting and effect assets and the language tables, and every audio
 * entry is appended after them.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// The game's Resources folder: each path that the code loads, with the builder of its asset.
/// </summary>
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
		// Dictionary.Add throws on a duplicate key, so an audio path that repeats one of the fixed
		// paths stops the whole table from being built.
		foreach(KeyValuePair<string, Func<Object>> entry in AudioResources.Entries())
			table.Add(entry.Key, entry.Value);
		return table;
	}
}
