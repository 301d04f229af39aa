/*
 * Static registry of achievements. Initialize stores the given achievements, loads the status of
 * each one and subscribes to its Updated and Unlocked events. It re-raises those events as the
 * static AchievementUpdated and AchievementUnlocked events, then raises AchievementsInitialized.
 * GetAchievement looks up one achievement by identifier and casts it to the requested type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityUtility;

public static class LightGameAchievements
{
	#region Constants

	const string FOUND_BUT_NOT_CORRECT_TYPE_EXCEPTION_MESSAGE_FORMAT = "Achievement with identifier {0} was found but was not of the requested type.";
	const string NOT_FOUND_EXCEPTION_MESSAGE_FORMAT = "Achievement with identifier {0} was not found.";

	#endregion

	#region Events

	public static event Action AchievementsInitialized;
	public static event Action<LightGameAchievementBase> AchievementUpdated;
	public static event Action<LightGameAchievementBase> AchievementUnlocked;

	#endregion

	#region Properties

	/// <summary>
	/// This stays null until Initialize runs, so calling GetAchievement earlier throws a
	/// NullReferenceException from its foreach.
	/// </summary>
	static List<LightGameAchievementBase> allAchievements;

	public static IEnumerable<LightGameAchievementBase> AllAchievements { get { return allAchievements; } }

	#endregion

	#region Initialization

	public static void Initialize (params LightGameAchievementBase[] achievements)
	{
		// The list copies the array, so later changes to the caller's array do not reach the
		// registry.
		allAchievements = new List<LightGameAchievementBase> (achievements);

		foreach (var a in allAchievements) {
			// Status is loaded before the subscriptions, so any event raised during LoadStatus is
			// not forwarded to the static events.
			a.LoadStatus ();
			a.Updated += OnAchievementUpdated;
			a.Unlocked += OnAchievementUnlocked;
		}

		OnAchievementsInitialized ();
	}

	#endregion

	#region Static Methods

	public static TAchievement GetAchievement<TAchievement> (string identifier) where TAchievement : LightGameAchievementBase
	{
		// This is a linear scan where the first identifier match decides the result. If two
		// achievements share an identifier, a later one is never returned, even when it has the
		// right type.
		foreach (var a in allAchievements)
			if (a.Identifier == identifier) {
				// A match of the wrong type throws at once instead of continuing the search.
				if (a is TAchievement)
					return (TAchievement)a;
				else
					throw new LightGameAchievementIsWrongTypeException (identifier);
			}
		throw new LightGameAchievementNotFoundException (identifier);
	}

	#endregion

	#region Events Calls

	static void OnAchievementsInitialized ()
	{
		AchievementsInitialized.SafeInvoke ();
	}

	static void OnAchievementUpdated (LightGameAchievementBase achievement)
	{
		AchievementUpdated.SafeInvoke (achievement);
	}

	static void OnAchievementUnlocked (LightGameAchievementBase achievement)
	{
		AchievementUnlocked.SafeInvoke (achievement);
	}

	#endregion

	#region Exceptions

	public abstract class LightGameAchievementException : Exception
	{
		public LightGameAchievementException (string message) : base (message) {}
	}

	public class LightGameAchievementNotFoundException : LightGameAchievementException
	{
		public LightGameAchievementNotFoundException (string identifier) : base (string.Format (NOT_FOUND_EXCEPTION_MESSAGE_FORMAT, identifier)) {}
	}

	public class LightGameAchievementIsWrongTypeException : LightGameAchievementException
	{
		public LightGameAchievementIsWrongTypeException (string identifier) : base (string.Format (FOUND_BUT_NOT_CORRECT_TYPE_EXCEPTION_MESSAGE_FORMAT, identifier)) {}
	}

	#endregion
}
