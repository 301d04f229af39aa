// Stand-in for the Unity engine: Social with the local platform (as in Unity's editor), kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IAchievement
	{
		string id { get; set; }
		bool completed { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; Debug.Log("Social: local user authenticated"); if (callback != null) callback(true); }
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100; } }
		}

		static LocalUser user = new LocalUser();
		static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

		/// <summary>
		/// Unity's Social has no Reset; this one swaps in a new user that is not signed in and
		/// empties the in-memory achievements and scores.
		/// </summary>
		internal static void Reset() { user = new LocalUser(); achievements.Clear(); scores.Clear(); }

		public static ILocalUser localUser { get { return user; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Social.ReportProgress: " + achievementID + " " + progress);
			Achievement a;
			if (!achievements.TryGetValue(achievementID, out a)) achievements[achievementID] = a = new Achievement { id = achievementID };
			a.percentCompleted = Math.Max(a.percentCompleted, progress);
			if (callback != null) callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social.ReportScore: " + score + " to " + board);
			scores.Add(new KeyValuePair<string, long>(board, score));
			if (callback != null) callback(true);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null) callback(achievements.Values.Select(a => new Achievement { id = a.id, percentCompleted = a.percentCompleted }).ToArray<IAchievement>());
		}

		public static void ShowAchievementsUI() { Debug.Log("Social: achievements UI opens"); }
		public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard UI opens"); }
	}
}
