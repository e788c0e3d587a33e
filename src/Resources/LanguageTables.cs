using System.IO;
using UnityEngine;

/// <summary>
/// The language text tables, built from the files in Resources/Languages that are embedded in this
/// assembly: "languages" (the list of codes) and one table per language code.
/// </summary>
public static class LanguageTables
{
	public static TextAsset Load(string name)
	{
		using (Stream stream = typeof(LanguageTables).Assembly.GetManifestResourceStream("Resources.Languages." + name + ".txt"))
		using (StreamReader reader = new StreamReader(stream))
		{
			TextAsset asset = new TextAsset(reader.ReadToEnd());
			asset.name = name;
			return asset;
		}
	}
}
