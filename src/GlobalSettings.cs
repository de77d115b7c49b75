/*
 * Game-wide settings: the localization table, loaded on first use in the saved language, the
 * layout picked from screen width, and builders of icon names and text keys for squads and
 * factions.
 */
using UnityEngine;

public static class GlobalSettings
{
	private const string LanguageKey = "language";

	private static GameLocalization _localization;

	/// <summary>
	/// Loaded on first use, in the language chosen last.
	/// </summary>
	public static GameLocalization Localization
	{
		get
		{
			if (_localization == null)
			{
				// PlayerPrefs.GetInt gives 0 for a key never saved, so a first run starts in En.
				_localization = new GameLocalization((GameLocalization.Language)PlayerPrefs.GetInt(LanguageKey));
			}
			return _localization;
		}
	}

	public static UILayout UILayout
	{
		// Below 1024 pixels wide is a phone: 800 gives Phone, 1024 gives Tablet.
		get { return Screen.width < 1024 ? UILayout.Phone : UILayout.Tablet; }
	}

	public static void SetLocalization(GameLocalization.Language language)
	{
		// The choice is stored before the table switches; if no table exists yet, it is loaded
		// here and reads the value just stored.
		PlayerPrefs.SetInt(LanguageKey, (int)language);
		Localization.CurrentLanguage = language;
	}

	public static string CreateSquadNameIconName(SquadNameType squadName)
	{
		// Names are lowercased enum names, e.g. Faction.Hanse gives icon-faction-squad-hanse and
		// faction-name-hanse.
		return "icon-squad-" + squadName.ToString().ToLower();
	}

	public static string CreateSquadFactionIconName(Faction faction)
	{
		return "icon-faction-squad-" + faction.ToString().ToLower();
	}

	public static string CreateSquadNameKey(SquadNameType squadName)
	{
		return "squad-name-" + squadName.ToString().ToLower();
	}

	public static string CreateFactionNameKey(Faction faction)
	{
		return "faction-name-" + faction.ToString().ToLower();
	}
}
