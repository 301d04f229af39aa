/*
 * Helpers for counting text, reading private fields and pairing field values, plus tests of the
 * game framework. The tests cover the splash, menu, play, pause and result flow, achievements
 * saved in PlayerPrefs, Social sign-in and reports, ranking, notification scheduling, the review
 * reminder, localization, sharing and i-mobile ads. Each test starts with World.New and most build
 * the scene with FrameworkScene.Build. They then drive it with World.Run commands such as click,
 * wait, send, frames, pause, resume, quit and screen. The log or screen text those commands return
 * is checked, sometimes together with PlayerPrefs or fields read by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using LightGameFramework.IMobileAds;
using UnityEngine;
using Xunit;

/// <summary>Small helpers: how often a text holds a part, a private field, and name, value pairs as fields.</summary>
static class Out
{
	/// <summary>
	/// The part is escaped so it is matched literally; matches do not overlap, so "aa" counts once
	/// in "aaa".
	/// </summary>
	public static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	/// <summary>
	/// Only non-public instance fields declared on the runtime type itself are found; for a missing
	/// name GetField returns null and the GetValue call throws NullReferenceException.
	/// </summary>
	public static object Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>
	/// Arguments are paired as name, value; a later duplicate name overwrites an earlier one, and
	/// an odd count throws IndexOutOfRangeException when the last name is read.
	/// </summary>
	public static Dictionary<string, string> Fields(params string[] nameValue)
	{
		var d = new Dictionary<string, string>();
		for (int i = 0; i < nameValue.Length; i += 2) d[nameValue[i]] = nameValue[i + 1];
		return d;
	}
}

public class FrameworkTests
{
	/// <summary>
	/// Starts a round from the menu, taps the game area taps times, then waits 6 seconds so the
	/// round ends and its result appears.
	/// </summary>
	static string Play(int taps)
	{
		return World.Run(new[] { "click StartButton" }.Concat(Enumerable.Repeat("click Game", taps)).Concat(new[] { "wait 6" }).ToArray());
	}

	[Fact]
	public void SplashMenuPlayPauseResultsQuit()
	{
		World.New();
		FrameworkScene.Build();
		// The splash is still up 4.8 s after the first frame and again 0.4 s later; it is gone
		// once the menu shows after another 1.5 s.
		Assert.Contains("UI/Splash(Clone)/Logo: Splash", World.Run("frames 1", "wait 4.8", "screen"));
		Assert.Contains("UI/Splash(Clone)/Logo: Splash", World.Run("wait 0.4", "screen"));
		// The curtain is fetched while it still exists, because it is gone when the menu shows;
		// the kept reference is still used for FadeOut below.
		var curtain = EngineHost.Find("ColorCurtain").GetComponent<LightGameColorCurtain>();
		var menu = World.Run("wait 1.5", "screen");
		Assert.Contains("UI/MainMenu(Clone)/StartButton: Start", menu);
		Assert.DoesNotContain("Splash", menu);
		Assert.Null(EngineHost.Find("ColorCurtain"));
		// Three taps count, the tap after PauseButton does not, and time stays frozen with
		// timeScale 0.
		var paused = World.Run("click StartButton", "click Game", "click Game", "click Game", "click PauseButton", "click Game", "wait 2", "screen");
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("MainMenu", paused);
		Assert.Contains("Game/HUD/Score: 3 taps, 4.8 s", paused);
		// Unpausing resumes the round, which ends with the same 3 taps.
		Assert.Contains("UI/ResultScreen(Clone)/Score: 3 taps", World.Run("send UI UnpauseGame", "wait 6", "screen"));
		// Quitting from pause brings back the menu, removes the HUD and sets timeScale back to 1.
		var quit = World.Run("click RetryButton", "send UI PauseGame", "send UI QuitGame", "screen");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("UI/MainMenu(Clone)/StartButton: Start", quit);
		Assert.DoesNotContain("Game/HUD", quit);
		int faded = 0;
		// FadeOut from full alpha calls its callback exactly once within a second.
		curtain.SetAlpha(1);
		curtain.FadeOut(() => faded++);
		World.Run("wait 1");
		Assert.Equal(1, faded);
	}

	[Fact]
	public void AchievementsRaiseEventsAndReloadFromPlayerPrefs()
	{
		World.New();
		var events = new List<string>();
		Action<LightGameAchievementBase> updated = a => events.Add("updated " + a.Identifier), unlocked = a => events.Add("unlocked " + a.Identifier);
		// These events are static and outlive the test, so the handlers are removed in finally.
		LightGameAchievements.AchievementUpdated += updated;
		LightGameAchievements.AchievementUnlocked += unlocked;
		try
		{
			LightGameAchievements.Initialize(new LightGameBooleanAchievement("win", true, "m", "s"), new LightGameProgressAchievement("taps", false, 10, "m", "s"));
			var win = LightGameAchievements.GetAchievement<LightGameBooleanAchievement>("win");
			Assert.False(win.IsVisible);
			// The second Unlock raises nothing.
			win.Unlock();
			win.Unlock();
			var taps = LightGameAchievements.GetAchievement<LightGameProgressAchievement>("taps");
			// Target 10: adding 4 raises updated; adding 6 reaches 10 and raises updated then
			// unlocked; adding 5 raises only updated. Progress ends at 15, with one unlock.
			taps.AddProgress(4);
			taps.AddProgress(6);
			taps.AddProgress(5);
			Assert.True(win.IsVisible);
			Assert.Equal(new[] { "updated win", "unlocked win", "updated taps", "updated taps", "unlocked taps", "updated taps" }, events);
			// A new scene and a second Initialize read the saved state from PlayerPrefs: win stays
			// unlocked and taps keeps 15, now against a target of 20, so 15 / 20 = 0.75, and
			// loading raises no events.
			EngineHost.NewScene();
			events.Clear();
			LightGameAchievements.Initialize(new LightGameBooleanAchievement("win", true, "m", "s"), new LightGameProgressAchievement("taps", false, 20, "m", "s"));
			Assert.True(LightGameAchievements.GetAchievement<LightGameBooleanAchievement>("win").IsUnlocked);
			taps = LightGameAchievements.GetAchievement<LightGameProgressAchievement>("taps");
			Assert.Equal(15, taps.CurrentProgress);
			Assert.Equal(0.75f, taps.CurrentProgress01);
			Assert.Empty(events);
		}
		finally
		{
			LightGameAchievements.AchievementUpdated -= updated;
			LightGameAchievements.AchievementUnlocked -= unlocked;
		}
	}

	[Fact]
	public void AchievementLookupsAndProgressRules()
	{
		World.New();
		var first = new LightGameBooleanAchievement("x", false, "m", "s");
		var progress = new LightGameProgressAchievement("p", false, 10, "m", "s");
		// Two achievements share id x; the first one registered is found, so asking for x as a
		// progress achievement throws the wrong-type exception.
		LightGameAchievements.Initialize(first, new LightGameProgressAchievement("x", false, 1, "m", "s"), progress);
		Assert.Same(first, LightGameAchievements.GetAchievement<LightGameBooleanAchievement>("x"));
		Assert.Throws<LightGameAchievements.LightGameAchievementIsWrongTypeException>(() => LightGameAchievements.GetAchievement<LightGameProgressAchievement>("x"));
		Assert.Throws<LightGameAchievements.LightGameAchievementNotFoundException>(() => LightGameAchievements.GetAchievement<LightGameProgressAchievement>("y"));
		var events = new List<string>();
		progress.Updated += a => events.Add("updated");
		progress.Unlocked += a => events.Add("unlocked");
		// Negative progress throws.
		Assert.Throws<ArgumentOutOfRangeException>(() => progress.AddProgress(-1));
		// UpdateProgress sets an absolute value: 7 raises updated, 5 raises nothing, and 12 raises
		// updated and unlocked. The value may pass the target of 10, while CurrentProgress01 stops
		// at 1.
		progress.UpdateProgress(7);
		progress.UpdateProgress(5);
		progress.UpdateProgress(12);
		Assert.Equal(12, progress.CurrentProgress);
		Assert.Equal(1f, progress.CurrentProgress01);
		Assert.Equal(new[] { "updated", "updated", "unlocked" }, events);
		// Progress is saved under LGFAchievement_ followed by the id.
		Assert.Equal(12, PlayerPrefs.GetInt("LGFAchievement_p"));
	}

	[Fact]
	public void AchievementsSelfTestPasses()
	{
		World.New();
		// Builds the component that runs its own self test and checks the verdict it logs.
		var log = World.Log(() => ComponentScene.Build("LightGameAchievementsTest", Out.Fields()));
		Assert.Contains("[Log] SUCCESS: All tests passed.", log);
		Assert.DoesNotContain("FAILED", log);
	}

	[Fact]
	public void GameSignsInUnlocksOnceAndReportsScores()
	{
		World.New();
		FrameworkScene.Build();
		// Two rounds, with 2 taps and then 0; the REMIND answer closes the rate popup that the
		// second result opens.
		var log = World.Run("frames 1", "wait 6") + Play(2) + World.Run("click RetryButton", "wait 6", "send AndroidRateUsPopUp OnRatePopUpCallBack REMIND");
		Assert.Contains("[Log] Signed in: True", log);
		// first_game is reported once, although both rounds log it as achieved.
		Assert.Equal(1, Out.Count(log, "Social.ReportProgress: first_game 100"));
		Assert.Equal(2, Out.Count(log, "[Log] Achievement first_game: True"));
		Assert.Contains("Social.ReportScore: 2 to taps", log);
		Assert.Contains("Social.ReportScore: 0 to taps", log);
	}

	[Fact]
	public void NothingReportedBeforeSignInAndRelockReportsAgain()
	{
		World.New();
		var results = new List<bool>();
		var log = World.Log(() =>
		{
			// Before Authenticate, both calls answer false and nothing reaches Social.
			LeaderboardsAndAchievements.UnlockAchievement("a", results.Add);
			LeaderboardsAndAchievements.ReportScore(5, "b", results.Add);
		});
		Assert.Equal(new[] { false, false }, results);
		Assert.DoesNotContain("Social.Report", log);
		log = World.Log(() =>
		{
			LeaderboardsAndAchievements.Authenticate(results.Add);
			LeaderboardsAndAchievements.UnlockAchievement("a", results.Add);
			LeaderboardsAndAchievements.UnlockAchievement("a", results.Add);
			LeaderboardsAndAchievements.RelockAllAchievements(results.Add);
			LeaderboardsAndAchievements.UnlockAchievement("a", results.Add);
		});
		Assert.Equal(2, Out.Count(log, "Social.ReportProgress: a 100"));
		// Trace after Authenticate: true for sign-in, true for the first unlock, true for the
		// repeat without a second report, false from RelockAllAchievements, then true for the
		// unlock after it, which reports again; hence two ReportProgress lines.
		Assert.Equal(new[] { false, false, true, true, true, false, true }, results);
	}

	[Fact]
	public void GameKeepsBestScoreAndRanksEachResult()
	{
		World.New();
		FrameworkScene.Build();
		// Rounds of 3 taps and then 1 tap: the first sets a record and the second does not.
		var log = World.Run("frames 1", "wait 6") + Play(3) + World.Run("click RetryButton", "click Game", "wait 6", "send AndroidRateUsPopUp OnRatePopUpCallBack REMIND");
		Assert.True(log.IndexOf("New record!") < log.IndexOf("No record"));
		var ranking = UnityEngine.Object.FindObjectOfType<LightGameRankingDataManager>();
		LightGameRankingDataManager.RequestResponse response = null;
		ranking.RequestRankedInfo(r => response = r, null);
		// Both ranked entries hold 3, the best score, not the later 1.
		Assert.Equal(new[] { 3f, 3f }, response.rankedUsers.Select(u => u.score));
		Assert.Equal("Unregistered User", response.localUser.name);
		// A score equal to the best counts as a new record, and any lower score does not.
		Assert.True(ranking.IsNewRecord(3));
		Assert.False(ranking.IsNewRecord(2.9f));
	}

	[Fact]
	public void StoredUserIsLoaded()
	{
		World.New();
		// The component loads the values stored before it is built.
		PlayerPrefs.SetString("LocalUsersName", "Ann");
		PlayerPrefs.SetFloat("LocalUsersScore", 7);
		var ranking = ComponentScene.Build("LightGameRankingDataManager", Out.Fields()).GetComponent<LightGameRankingDataManager>();
		Assert.False(ranking.IsNewRecord(6.5f));
		// SubmitScore of 9 beats the stored 7 and is written back to PlayerPrefs.
		ranking.SubmitScore(9);
		LightGameRankingDataManager.RequestResponse response = null;
		ranking.RequestRankedInfo(r => response = r, null);
		Assert.Equal("Ann", response.rankedUsers.Single().name);
		Assert.Equal(9f, response.localUser.score);
		Assert.Equal(9f, PlayerPrefs.GetFloat("LocalUsersScore"));
	}

	static double Delay(string log, string message)
	{
		// Takes the delayInSeconds value that sits four lines above the matching LocalizedMessage
		// line. Since '.' does not match a newline, each '.*\n' is exactly one line, so the log
		// must keep three lines between the two.
		var m = Regex.Match(log, @"delayInSeconds: (\S+)\n.*\n.*\n.*\nLocalizedMessage: " + Regex.Escape(message));
		Assert.True(m.Success, log);
		// The number is parsed with the current culture, the same culture it was logged with.
		return double.Parse(m.Groups[1].Value, NumberStyles.Number, CultureInfo.CurrentCulture);
	}

	/// <summary>
	/// Seconds from now until at; the result is negative for a time already past.
	/// </summary>
	static double Until(DateTime at) { return (at - DateTime.Now).TotalSeconds; }

	[Fact]
	public void RemindersCancelledOnStartAndResumeScheduledOnPauseAndQuit()
	{
		World.New();
		FrameworkScene.Build();
		Assert.Contains("[Log] All notifications cancelled", World.Run("frames 1"));
		var paused = World.Run("pause");
		var raw = DateTime.Now.AddDays(1);
		// The expected time is one day ahead, moved to the first of tomorrow's hours 8, 14, 22 or
		// 32 that comes after it. Pausing at 10:30 gives tomorrow at 14:00; pausing at 23:00 gives
		// hour 32, which is 08:00 the day after tomorrow.
		var fire = new[] { 8, 14, 22, 32 }.Select(h => DateTime.Today.AddDays(1).AddHours(h)).First(t => t > raw);
		// The window allows a few seconds of slack, because the delay was worked out when the
		// notification was scheduled, before this check ran.
		Assert.InRange(Delay(paused, "Your customers are hungry. Come back and eat!"), Until(fire) - 3, Until(fire) + 1);
		Assert.Equal(1, Out.Count(paused, "Notification scheduled"));
		// Resuming cancels the notification and schedules none; quitting schedules one again.
		var resumed = World.Run("resume");
		Assert.Contains("[Log] All notifications cancelled", resumed);
		Assert.DoesNotContain("Notification scheduled", resumed);
		Assert.Contains("Notification scheduled", World.Run("quit"));
	}

	static GameObject Scheduler(bool optimize, bool inDebug, params object[] delayMessageKey)
	{
		// Notification is a private nested type, so it is found and built by reflection, from
		// triples of delay, message and flag, with a fourth argument of false.
		var type = typeof(LightGameNotificationScheduler).GetNestedType("Notification", BindingFlags.NonPublic);
		var list = Array.CreateInstance(type, delayMessageKey.Length / 3);
		for (int i = 0; i < list.Length; i++)
			list.SetValue(Activator.CreateInstance(type, delayMessageKey[3 * i], delayMessageKey[3 * i + 1], delayMessageKey[3 * i + 2], false), i);
		var go = new GameObject("Scheduler");
		// The object starts inactive so the fields are set before the scheduler's Awake and
		// OnEnable run on activation.
		go.SetActive(false);
		var s = go.AddComponent<LightGameNotificationScheduler>();
		ComponentScene.Set(s, "simpleNotifications", list);
		// The hours are given out of order; the test still expects the next hour in time.
		ComponentScene.Set(s, "optimalHours24", new[] { 22, 8, 14 });
		ComponentScene.Set(s, "optimizeTimes", optimize);
		ComponentScene.Set(s, "sendNotificationsInDebugBuilds", inDebug);
		go.SetActive(true);
		return go;
	}

	[Fact]
	public void NotificationTimesMoveToTheNextOptimalHour()
	{
		World.New();
		var tomorrow = DateTime.Today.AddDays(1);
		// Trace: a delay ending tomorrow at 10:00 moves to 14:00, and one ending at 23:00 moves
		// past midnight to hour 32. The true flag makes the third message a localization key, and
		// the fourth message is empty.
		Scheduler(true, true, (int)Until(tomorrow.AddHours(10)), "morning", false, (int)Until(tomorrow.AddHours(23)), "night", false,
			100, "Notification.Reminder", true, 100, "", false);
		var log = World.Run("frames 1", "pause");
		Assert.InRange(Delay(log, "morning"), Until(tomorrow.AddHours(14)) - 3, Until(tomorrow.AddHours(14)) + 1);
		Assert.InRange(Delay(log, "night"), Until(tomorrow.AddHours(32)) - 3, Until(tomorrow.AddHours(32)) + 1);
		Assert.Contains("LocalizedMessage: Time for another meal!", log);
		Assert.Contains("[Warning] Notification with empty message found", log);
		World.New();
		Scheduler(false, true, 100, "raw", false);
		// Without optimizing, the delay stays exactly 100.
		Assert.Equal(100, Delay(World.Run("frames 1", "pause"), "raw"));
		World.New();
		Scheduler(false, false, 100, "raw", false);
		// With sendNotificationsInDebugBuilds false, nothing is scheduled.
		Assert.DoesNotContain("Notification scheduled", World.Run("frames 1", "pause"));
	}

	[Fact]
	public void RatePopupAfterTheSecondResult()
	{
		World.New();
		FrameworkScene.Build();
		// There is no popup after the first result; it comes with the second.
		Assert.DoesNotContain("AndroidRateUsPopUp", World.Run("frames 1", "wait 6") + Play(1));
		Assert.Contains("[Log] AndroidRateUsPopUp: Rate this game / If you enjoy the game, please leave a review. [Rate now] [Later] [No thanks]",
			World.Run("click RetryButton", "wait 6"));
		Assert.Contains("[Log] AndroidRateUsPopUp: REMIND", World.Run("send AndroidRateUsPopUp OnRatePopUpCallBack REMIND"));
		// REMIND is stored as Later and resets the count of results since the last reminder.
		Assert.Equal("Later", PlayerPrefs.GetString("ReviewReminder_PreviousResult"));
		Assert.Equal(0, PlayerPrefs.GetInt("ReviewReminder_TimesSinceReviewReminder"));
		Assert.False(ReviewRequestWindow.isOpen);
	}

	/// <summary>
	/// Reactivates the reminder count times and waits 1.1 s after each; it writes P when the popup
	/// showed and a dot when it did not.
	/// </summary>
	static string Results(GameObject reminder, int count)
	{
		var shown = "";
		for (int i = 0; i < count; i++)
		{
			reminder.SetActive(false);
			reminder.SetActive(true);
			shown += World.Run("wait 1.1").Contains("AndroidRateUsPopUp: Rate this game") ? "P" : ".";
		}
		return shown;
	}

	[Fact]
	public void ReminderDelayFollowsTheLastAnswer()
	{
		World.New();
		// Trace with initialDelay 2: the build is the first activation and shows nothing, and the
		// next activation shows the popup. After REMIND, remindDelay 3 gives ..P, and after
		// DECLINED, neverAgainDelay 4 gives ...P. After RATED the store page opens and the pattern
		// stays ...P.
		var reminder = ComponentScene.Build("LightGameReviewReminder", Out.Fields("initialDelay", "2", "remindDelay", "3", "neverAgainDelay", "4"));
		Assert.DoesNotContain("Rate this game", World.Run("wait 1.1"));
		Assert.Equal("P", Results(reminder, 1));
		World.Run("send AndroidRateUsPopUp OnRatePopUpCallBack REMIND");
		Assert.Equal("..P", Results(reminder, 3));
		World.Run("send AndroidRateUsPopUp OnRatePopUpCallBack DECLINED");
		Assert.Equal("...P", Results(reminder, 4));
		Assert.Contains("Application.OpenURL: market://details?id=com.example.game", World.Run("send AndroidRateUsPopUp OnRatePopUpCallBack RATED"));
		Assert.Equal("...P", Results(reminder, 4));
		World.Run("send AndroidRateUsPopUp OnRatePopUpCallBack REMIND");
		World.New();
		ComponentScene.Build("ResultViewController", Out.Fields("score", "3"));
		// The result score of 3 is below minScore 5, so no popup shows and the counter stays 0.
		reminder = ComponentScene.Build("LightGameReviewReminder", Out.Fields("minScore", "5"));
		Assert.Equal("...", Results(reminder, 3));
		Assert.Equal(0, PlayerPrefs.GetInt("ReviewReminder_TimesSinceReviewReminder"));
	}

	[Fact]
	public void SystemLanguageLocalizesTextsAndAtlas()
	{
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
			World.New();
			FrameworkScene.Build();
			// The language is chosen in the first frame, from the UI culture.
			Assert.Contains("[Log] Localizing for: Japanese", World.Run("frames 1"));
			Assert.Equal("レビューのお願い", Localization.Get("ReviewReminder.Title"));
			var atlas = (UIAtlas)Out.Field(EngineHost.Find("AtlasLocalizer").GetComponent<AtlasLocalizer>(), "baseAtlas");
			Assert.Equal("MenuAtlas_ja", atlas.replacement.name);
			// Pausing and resuming with the same culture does not localize again.
			Assert.DoesNotContain("Localizing", World.Run("pause", "resume"));
			World.Run("pause");
			// A culture change made while paused is picked up on resume.
			CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
			Assert.Contains("[Log] Localizing for: English", World.Run("resume"));
			Assert.Equal("Rate this game", Localization.Get("ReviewReminder.Title"));
			Assert.Equal("MenuAtlas_en", atlas.replacement.name);
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Theory]
	[InlineData("en-US", "Japanese", "English", "Japanese")]
	[InlineData("", "Unknown", "Japanese", "Japanese")]
	public void LanguageForcedSystemOrDefault(string system, string forced, string fallback, string expected)
	{
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo(system);
			World.New();
			// The test starts from a language other than the expected one, so a value left over
			// from before cannot make it pass.
			Localization.language = expected == "English" ? "Japanese" : "English";
			ComponentScene.Build("LightGameLocalizationController", Out.Fields("forcedLanguage", forced, "defaultLanguage", fallback));
			World.Run("frames 1");
			// In the first row, the forced Japanese wins over an English system. In the second,
			// the invariant culture and an unknown forced name leave the default, Japanese.
			Assert.Equal(expected, Localization.language);
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void HatUnlocksAfterTenTaps()
	{
		World.New();
		FrameworkScene.Build();
		// Until the hat is earned, the menu shows its locked form with the score needed to unlock
		// it.
		Assert.Contains("UI/MainMenu(Clone)/HatButton/HatLocked(Clone): Hat: score 10 to unlock", World.Run("frames 1", "wait 6", "screen"));
		var menu = Play(10) + World.Run("click RetryButton", "send UI QuitGame", "screen");
		Assert.Contains("UI/MainMenu(Clone)/HatButton/HatUnlocked(Clone): Hat", menu);
		Assert.DoesNotContain("HatLocked", menu);
		// Ten taps in one round unlock the hat and save it in PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("hat"));
	}

	[Fact] // a post's success, and a failure as the service reports it back, each shown in its message dialog
	public void SharingFromResultsShowsTheOutcome()
	{
		World.New();
		FrameworkScene.Build();
		World.Run("frames 1", "wait 6");
		Play(1);
		var log = World.Run("click TwitterButton", "click FacebookButton", "click LineButton");
		Assert.Contains("[Log] AndroidTwitterManager: posted: I played Tap Game!", log);
		Assert.Contains("[Log] AndroidNative message: Twitter / Posted to Twitter. [OK]", log);
		Assert.Contains("[Log] FB.API: POST me/feed", log);
		Assert.Contains("[Log] AndroidNative message: Facebook / Posted to Facebook. [OK]", log);
		Assert.Contains("[Log] Application.OpenURL: http://line.me/R/msg/text/?I+played+Tap+Game", log);
		Assert.Contains("[Log] AndroidNative message: LINE / Sent to LINE. [OK]", log);
		var facebook = EngineHost.Find("FacebookButton").GetComponent<SNSButton>();
		// OnFinish is private, so it is invoked by reflection with false to produce the failure
		// dialog.
		log = World.Log(() => typeof(SNSButton).GetMethod("OnFinish", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(facebook, new object[] { false }));
		Assert.Contains("[Log] AndroidNative message: Facebook / Could not post to Facebook. [OK]", log);
	}

	[Fact]
	public void IMobileAdsRegisterStartAndShow()
	{
		World.New();
		var log = World.Log(FrameworkScene.Build) + World.Run("frames 1");
		// The Android spot ids are registered at build; World.New("IPhonePlayer") below gets the
		// iPhone ids instead.
		Assert.Contains("i-mobile: inline spot 300002 registered (publisher 10000, media 200002)", log);
		Assert.Contains("i-mobile: inline spot 400002 registered", log);
		Assert.Contains("i-mobile: full-screen spot 500002 registered", log);
		// After the first frame the banner view is visible and the icon view is not.
		Assert.True(IMobileSdkAdsUnityPlugin.isVisible((int)Out.Field(EngineHost.Find("Banner").GetComponent<IMobileAdsBannerAd>(), "viewId")));
		Assert.False(IMobileSdkAdsUnityPlugin.isVisible((int)Out.Field(EngineHost.Find("Icons").GetComponent<IMobileAdsIconAd>(), "viewId")));
		var wall = EngineHost.Find("Wall").GetComponent<IMobileAdsWallAd>();
		int shown = 0;
		wall.ShowEvent += (s, e) => shown++;
		// Show logs the full-screen ad and raises ShowEvent once.
		Assert.Contains("i-mobile: full-screen ad 500002 shown", World.Log(wall.Show));
		Assert.Equal(1, shown);
		World.New("IPhonePlayer");
		Assert.Contains("i-mobile: inline spot 300001 registered (publisher 10000, media 200001)", World.Log(FrameworkScene.Build) + World.Run("frames 1"));
	}

	[Fact]
	public void SdkMessagesRoutedBySpotId()
	{
		World.New();
		FrameworkScene.Build();
		World.Run("frames 1");
		var got = new List<string>();
		foreach (var name in new[] { "Banner", "Icons", "Wall" })
		{
			var ad = EngineHost.Find(name).GetComponent<IMobileAdsBaseAd>();
			ad.ReadyEvent += (s, e) => got.Add(name + " ready");
			ad.FailEvent += (s, e) => got.Add(name + " fail");
			ad.ShowEvent += (s, e) => got.Add(name + " show");
			ad.ClickEvent += (s, e) => got.Add(name + " click");
			ad.CloseEvent += (s, e) => got.Add(name + " close");
		}
		var banner = EngineHost.Find("Banner");
		var view = (int)Out.Field(banner.GetComponent<IMobileAdsBannerAd>(), "viewId");
		// Each SDK message carries a spot id and reaches only the ad with that id: 400002 the
		// icons, 300002 the banner and 500002 the wall, while 999 matches none.
		World.Run("send IMobileAdsObserver imobileSdkAdsSpotDidClick 400002", "send IMobileAdsObserver imobileSdkAdsSpotDidFail 300002",
			"send IMobileAdsObserver imobileSdkAdsSpotDidClose 500002", "send IMobileAdsObserver imobileSdkAdsDidReady 999");
		UnityEngine.Object.Destroy(banner);
		// Destroy is deferred to the end of the frame; after that frame, the banner's spot id gets
		// no show event and its view is no longer visible.
		World.Run("frames 1", "send IMobileAdsObserver imobileSdkAdsSpotDidShow 300002");
		Assert.Equal(new[] { "Icons click", "Banner fail", "Wall close" }, got);
		Assert.False(IMobileSdkAdsUnityPlugin.isVisible(view));
	}
}
