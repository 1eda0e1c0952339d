using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in English (EN), Korean (KR), Japanese (JP) and Chinese (CN). They are read once
/// from Resources/LocalizationText.txt: a header line naming the languages, then a key and its texts
/// on each line, separated by tabs. English is used until SetLanguage is called.
/// </summary>
public static class LocalizationText {

	static string language = "EN";
	static Dictionary<string, Dictionary<string, string>> texts;

	public static void SetLanguage(string lang)
	{
		language = lang;
	}

	public static string GetLanguage()
	{
		return language;
	}

	/// <summary>
	/// A key that the file does not hold comes back as it is.
	/// </summary>
	public static string GetText(string key)
	{
		if (texts == null)
		{
			Load();
		}
		Dictionary<string, string> row;
		string text;
		if (texts.TryGetValue(key, out row) && row.TryGetValue(language, out text))
		{
			return text;
		}
		return key;
	}

	static void Load()
	{
		texts = new Dictionary<string, Dictionary<string, string>>();
		string[] lines = Resources.Load<TextAsset>("LocalizationText").text.Split('\n');
		string[] header = lines[0].TrimEnd('\r').Split('\t');
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].TrimEnd('\r').Split('\t');
			if (cells.Length < header.Length)
			{
				continue;
			}
			Dictionary<string, string> row = new Dictionary<string, string>();
			for (int c = 1; c < header.Length; c++)
			{
				row[header[c]] = cells[c];
			}
			texts[cells[0]] = row;
		}
	}
}
