/*
 * Base for an achievement that is saved under a key derived from its identifier. It holds a secret
 * flag and localization keys. Subclasses define whether it is unlocked and how its status is
 * loaded and saved, and they call OnUpdated or OnUnlocked to raise the matching events.
 */
using System;
using UnityEngine;
using UnityUtility;

public abstract class LightGameAchievementBase
{
	#region Constants

	const string PLAYER_PREFS_BASE_NAME_FORMAT = "LGFAchievement_{0}";

	#endregion

	#region Properties

	public readonly string Identifier;
	public readonly bool IsSecret;

	/// <summary>
	/// A secret achievement stays hidden until it is unlocked, and a non-secret one is always
	/// visible.
	/// </summary>
	public bool IsVisible { get { return IsUnlocked || !IsSecret; } }

	public readonly string MainTextLocalizationKey;
	public readonly string SubTextLocalizationKey;

	public abstract bool IsUnlocked { get; }

	/// <summary>
	/// For example, the identifier "win10" gives the key "LGFAchievement_win10".
	/// </summary>
	public string PlayerPrefsSavePath { get { return string.Format (PLAYER_PREFS_BASE_NAME_FORMAT, Identifier); } }

	#endregion

	#region Events

	public event Action<LightGameAchievementBase> Updated;
	public event Action<LightGameAchievementBase> Unlocked;

	#endregion

	#region Initialization

	public LightGameAchievementBase (string identifier, bool secret, string mainTextLocalizationKey, string subTextLocalizationKey)
	{
		Identifier = identifier;

		IsSecret = secret;

		MainTextLocalizationKey = mainTextLocalizationKey;
		SubTextLocalizationKey = subTextLocalizationKey;
	}

	#endregion

	#region Public Methods

	public abstract void LoadStatus ();

	#endregion

	#region Protected Methods

	protected void OnUpdated ()
	{
		// The status is saved before the Updated listeners run.
		SaveStatus ();
		Updated.SafeInvoke (this);
	}

	protected void OnUnlocked ()
	{
		Unlocked.SafeInvoke (this);
	}

	protected abstract void SaveStatus ();

	#endregion
}
