/*
 * Chooses the game language, applies it to NGUI's Localization, then raises OnLanguageChanged so
 * listeners can refresh. The choice is checked at Start and again whenever the app resumes. A
 * forced language wins, an unparsed system language falls back to the default, and otherwise the
 * system language is used. Nothing happens if the result matches the last language set.
 */
using System;
using UnityEngine;
using UnityUtility;

public class LightGameLocalizationController : SingletonMonoBehaviour<LightGameLocalizationController>
{
	public event Action OnLanguageChanged;

	[SerializeField]
	SystemLanguage defaultLanguage = SystemLanguage.English;

	[SerializeField]
	SystemLanguage forcedLanguage = SystemLanguage.Unknown;

	SystemLanguage currentLanguage = SystemLanguage.Unknown;

	void Start ()
	{
		CheckLanguage();
	}

	void OnApplicationPause(bool isPause)
	{
		if (!isPause)
		{
			CheckLanguage();
		}
	}

	void CheckLanguage()
	{
		var systemLanguage = Application.systemLanguage;

		if (forcedLanguage != SystemLanguage.Unknown)
		{
			// use debug forcing
			SetLanguageIfNotAlreadySet(forcedLanguage);
		}
		else if (systemLanguage == SystemLanguage.Unknown)
		{
			// couldn't parse system language, use default
			SetLanguageIfNotAlreadySet(defaultLanguage);
		}
		else
		{
			// everything is perfect
			SetLanguageIfNotAlreadySet(systemLanguage);
		}
	}

	void SetLanguageIfNotAlreadySet(SystemLanguage language)
	{
		if (currentLanguage != language)
		{
			SetLanguage(language);
		}
	}

	void SetLanguage(SystemLanguage language)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("Localizing for: " + language.ToString());
		}

		// The requested language is recorded even when its localization is missing and the default
		// is applied instead. A later check with the same language therefore does not try again.
		currentLanguage = language;

		if (!TrySetNGUILanguage(language))
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log("No localization for " + language.ToString() + ". Reverting to default.");
			}

			if (!TrySetNGUILanguage(defaultLanguage))
			{
				if (Debug.isDebugBuild)
				{
					Debug.LogError("Default language has no localization!!");
				}
			}
		}

		OnLanguageChanged.SafeInvoke();
	}


	bool TrySetNGUILanguage(SystemLanguage language)
	{
		// Success is judged by reading Localization.language back after assigning the enum's name,
		// such as "Japanese".
		Localization.language = language.ToString();
		return !string.IsNullOrEmpty(Localization.language);
	}
}
