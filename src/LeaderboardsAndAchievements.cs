using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Use this class to interact with native achievements and leaderboards.
/// </summary>
public static class LeaderboardsAndAchievements
{
    /// <summary>Achievements that have been registered. Dictionary with key being the achievement ID.</summary>
	static Dictionary<string, IAchievement> registeredAchievements = new Dictionary<string, IAchievement>();

    static LeaderboardsAndAchievements()
    {
        // Initialize
        ShowDefaultAchievementCompletionBanner(true);
    }

	/// <summary>
	/// Gets a value indicating whether this instance is authenticated with either GameCenter or Google Game Services successfully.
	/// </summary>
	/// <value><c>true</c> if authenticated; otherwise, <c>false</c>.</value>
	public static bool Authenticated
    {
        get
        {
            return Social.localUser.authenticated;
        }
    }

    /// <summary>
    /// Authenticate the specified callback.
    /// </summary>
    /// <param name="callback">Callback.</param>
    public static void Authenticate(Action<bool> callback)
    {
        // The local cache is refreshed only after a successful sign-in. The callback fires for
        // both outcomes, before the achievement list arrives, because LoadAchievements reports
        // through its own callback.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
				ReloadAchievements();
            }

            SafeInvoke(callback, success);
        });
    }

    /// <summary>
    /// Shows the achievements UI. Be sure to authenticate before calling this!
    /// </summary>
    public static void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Shows the leaderboard UI. Be sure to authenticate before calling this!
    /// </summary>
    public static void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Sets whether the in-built banner that appears when an achievement is completed is shown.
    /// </summary>
    /// <param name="show">If set to <c>true</c> show.</param>
    public static void ShowDefaultAchievementCompletionBanner(bool show)
    {
    }

	/// <summary>
	/// Clears the locally registered achievements. The Social API cannot relock them on the
	/// platform, so the callback gets false.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RelockAllAchievements(Action<bool> callback)
	{
		registeredAchievements.Clear();
		SafeInvoke(callback, false);
	}

    /// <summary>
    /// Unlocks an achievement, so long as it hasn't already been completed.
    /// </summary>
    /// <param name="achievementId">Achievement identifier.</param>
    /// <param name="callback">Callback.</param>
    public static void UnlockAchievement(string achievementId, Action<bool> callback)
    {
        // Without sign-in the request fails at once with false and nothing is reported.
        if (!Authenticated)
        {
            SafeInvoke(callback, false);
            return;
        }

        // An achievement the cache shows as completed is not reported again and counts as success.
        // An ID missing from the cache, including before the first load, is always reported.
        if (registeredAchievements.ContainsKey(achievementId) && registeredAchievements[achievementId].completed)
        {
            SafeInvoke(callback, true);
            return;
        }

        // The Social API takes percent complete, so 100 marks the achievement finished. The cache
        // is reloaded whether or not the report succeeded.
        Social.ReportProgress(achievementId, 100, (successful) =>
        {
            ReloadAchievements();

            SafeInvoke(callback, successful);
        });
    }

    /// <summary>
    /// Reports a score to a particular leader board.
    /// </summary>
    /// <param name="score">Score.</param>
    /// <param name="leaderboardId">Leaderboard identifier.</param>
    /// <param name="callback">Callback.</param>
    public static void ReportScore(long score, string leaderboardId, Action<bool> callback)
    {
        if (!Authenticated)
        {
            SafeInvoke(callback, false);
            return;
        }

        Social.ReportScore(score, leaderboardId, (successful) =>
        {
            SafeInvoke(callback, successful);
        });
    }

    static void SafeInvoke(Action<bool> callback, bool result)
    {
        if (callback != null)
        {
            callback(result);
        }
    }

    static void ReloadAchievements()
    {
        Social.LoadAchievements(RegisterAchievements);
    }

    static void RegisterAchievements(IEnumerable<IAchievement> achievements)
    {
        // Replaces the whole cache. Dictionary.Add throws on a duplicate ID, which would end the
        // loop with the cache partly filled.
        registeredAchievements.Clear();
        foreach (var achievement in achievements)
        {
            registeredAchievements.Add(achievement.id, achievement);
        }
    }
}
