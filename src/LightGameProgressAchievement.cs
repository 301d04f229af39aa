using UnityEngine;
using System;

/// <summary>
/// A progressive achievement class used in conjunction with your <see cref="LightGameAchievementBase"/>, used to save progress towards unlocking an achievement.
/// </summary>
public class LightGameProgressAchievement : LightGameAchievementBase
{
    /// <summary>Initializes a new instance of the <see cref="LightGameProgressAchievement"/> class using a main text key and a sub text key in an externally-saved Localization.</summary>
    /// <param name="identifier">Identifier used in PlayerPrefs, if enabled.</param>
    /// <param name="secret">If set to <c>true</c> actual details of the achievement will be hidden from the user until it's been unlocked.</param>
    /// <param name="targetProgress">The target progress that needs to be reached</param>
    /// <param name="mainTextLocalizationKey">Main text key defining the title of the level, should be under the global parsed NGUI Localization file.</param>
    /// <param name="subTextLocalizationKey">Sub text key defining the subtitle of the level, should be under the global parsed NGUI Localization file.</param>
    public LightGameProgressAchievement (string identifier, bool secret, int targetProgress, string mainTextLocalizationKey, string subTextLocalizationKey) : base (identifier, secret, mainTextLocalizationKey, subTextLocalizationKey)
    {
        // The target is not validated. With a target of 0 or below, the achievement counts as
        // unlocked from the start, because CurrentProgress begins at 0.
        TargetProgress = targetProgress;
        CurrentProgress = 0;
    }

    /// <summary>Gets whether the achievement has been unlocked.</summary>
    /// <value><c>true</c> if this instance is unlocked; otherwise, <c>false</c>.</value>
    public override bool IsUnlocked
    {
        get
        {
            // Progress may pass the target, so unlocked means at or above it, not equal to it.
            return CurrentProgress >= TargetProgress;
        }
    }

    /// <summary>Gets the target progress that needs to be reached</summary>
    /// <value>The amount of progress to be reached</value>
    public int TargetProgress
    {
        get;
        private set;
    }

    /// <summary>Gets the current achievement progress</summary>
    /// <value>The current amount of progress</value>
    public int CurrentProgress
    {
        get;
        private set;
    }

    /// <summary>Gets the current achievement progress in a clamped 0.0f - 1.0f format</summary>
    /// <value>The current amount of progress</value>
    public float CurrentProgress01
    {
        get
        {
            // Example: 60 of 70 gives about 0.857, and 1059 of 70 gives about 15.1 before clamping
            // and 1.0 after. Float division by a zero target yields infinity or NaN rather than
            // throwing.
            var zeroToOne = (float)CurrentProgress / (float)TargetProgress;
            return Mathf.Clamp01 (zeroToOne);
        }
    }

    /// <summary>Updates the achievement's progress</summary>
    /// <param name="progress">The progress gained in this "step".</param>
    public void AddProgress (int progress)
    {
        // Error if something is below 0
        if (progress < 0) {
            // Negative steps throw instead of being ignored. The sum below is plain int addition,
            // so very large steps wrap around in the default unchecked context.
            throw new ArgumentOutOfRangeException ("progress", progress, "Progress cannot be negative.");
        }

        // If it's already unlocked, don't fire off the event again. Just run the updated function.
        var wasUnlocked = IsUnlocked;

        // Update progress with what we got from the parameter
        CurrentProgress += progress;

        // Save is handled by base class

        // Send off updated notifications
        OnUpdated ();

        // Unlocked if we've hit the target
        if (IsUnlocked && !wasUnlocked) {
            // Only do this if it's wasn't unlocked already
            OnUnlocked ();
        }
    }

    /// <summary>Updates the achievement's progress</summary>
    /// <param name="progress">The progress set in this "step".</param>
    public void UpdateProgress (int progress)
    {
        // If we're meant to decrease progress, skip
        if (progress <= CurrentProgress) {
            // Sets an absolute value that only moves forward. A value equal to or lower than the
            // current one is dropped without saving or raising any event.
            return;
        }

        // If it's already unlocked, don't fire off the event again. Just run the updated function.
        var wasUnlocked = IsUnlocked;

        // Update progress with what we got from the parameter
        CurrentProgress = progress;

        // Save is handled by base class

        // Send off updated notifications
        OnUpdated ();

        // Unlocked if we've hit the target
        if (IsUnlocked && !wasUnlocked) {
            // Only do this if it's wasn't unlocked already
            OnUnlocked ();
        }
    }

    /// <summary>Loads the achievement from serialization.</summary>
    public override void LoadStatus ()
    {
        // A missing key loads as 0. The stored total is taken as is, so a value at or above the
        // target loads as unlocked without raising Unlocked.
        CurrentProgress = PlayerPrefs.GetInt (PlayerPrefsSavePath, 0);
    }

    /// <summary>Saves the achievement.</summary>
    /// Internal, will be called via appropriate protected functions.
    protected override void SaveStatus ()
    {
        // Stores the raw total rather than a clamped value, so overshoot past the target survives
        // a reload.
        PlayerPrefs.SetInt (PlayerPrefsSavePath, CurrentProgress);
    }
}
