using UnityEngine;

/// <summary>
/// A boolean achievement class used in conjunction with your <see cref="LightGameGameplayController"/> to save whether a player has unlocked an achievement or not.
/// </summary>
/// <returns>The boolean achievement.</returns>
public class LightGameBooleanAchievement : LightGameAchievementBase
{
    /// <summary>Flag saying if the achievement has been unlocked or not.</summary>
    private bool unlocked;

    /// <summary>Initializes a new instance of the <see cref="LightGameBooleanAchievement"/> class using a main text key and a sub text key in an externally-saved Localization.</summary>
    /// <param name="identifier">Identifier used in PlayerPrefs, if enabled.</param>
    /// <param name="secret">If set to <c>true</c> actual details of the achievement will be hidden from the user until it's been unlocked.</param>
    /// <param name="mainTextLocalizationKey">Main text key defining the title of the level, should be under the global parsed NGUI Localization file.</param>
    /// <param name="subTextLocalizationKey">Sub text key defining the subtitle of the level, should be under the global parsed NGUI Localization file.</param>
    public LightGameBooleanAchievement (string identifier, bool secret, string mainTextLocalizationKey, string subTextLocalizationKey) : base (identifier, secret, mainTextLocalizationKey, subTextLocalizationKey)
    {
        unlocked = false;
    }

    /// <summary>Gets whether the achievement has been unlocked.</summary>
    /// <value><c>true</c> if this instance is unlocked; otherwise, <c>false</c>.</value>
    public override bool IsUnlocked
    {
        get {
            return unlocked;
        }
    }

    /// <summary>Unlocks the achievement.</summary>
    public void Unlock ()
    {
        // If it's already unlocked, don't fire off the event again. Just return.
        if (unlocked) {
            return;
        }

        // It's now unlocked
        unlocked = true;

        // Save is handled by base class

        // Send off success notification
        OnUpdated ();
        // Updated is raised before Unlocked, so Unlocked handlers run after every Updated handler
        // has seen the new state.
        OnUnlocked ();
    }

    /// <summary>Loads the achievement from serialization.</summary>
    public override void LoadStatus ()
    {
        // A missing key reads as 0. Any stored value other than 1 loads as locked.
        int unlockedAsInt = PlayerPrefs.GetInt (PlayerPrefsSavePath, 0);
        unlocked = unlockedAsInt == 1;
    }

    /// <summary>Saves the achievement.</summary>
    /// Internal, will be called via appropriate protected functions.
    protected override void SaveStatus ()
    {
        // Stored as 1 or 0 because PlayerPrefs has no boolean type. LoadStatus treats only 1 as
        // unlocked.
        int unlockedAsInt = unlocked ? 1 : 0;
        PlayerPrefs.SetInt (PlayerPrefsSavePath, unlockedAsInt);
    }
}
