using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Localization table in Resources: a key, then its English, Russian and Polish text, split by tabs.
/// </summary>
public class GameLocalization
{
	public enum Language
	{
		En,
		Rus,
		Pol
	}

	private readonly Dictionary<string, string[]> _texts = new Dictionary<string, string[]>();

	public GameLocalization(Language language)
	{
		CurrentLanguage = language;
		var asset = (TextAsset)Resources.Load("Localization", typeof(TextAsset));
		foreach (var line in asset.text.Split('\n'))
		{
			var cells = line.TrimEnd('\r').Split('\t');
			if (cells.Length > (int)Language.Pol + 1)
			{
				_texts[cells[0]] = cells;
			}
		}
	}

	public Language CurrentLanguage { get; set; }

	public string this[string key]
	{
		get { return LocalizeString(key); }
	}

	/// <summary>
	/// The key is looked up as written; a missing key is shown as itself.
	/// </summary>
	public string LocalizeString(string key)
	{
		string[] cells;
		return _texts.TryGetValue(key, out cells) ? cells[(int)CurrentLanguage + 1] : key;
	}
}
