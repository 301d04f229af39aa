/*
 * Drives the main game scene end to end. Each fact boots a fresh game with Game.Start, Game.Home
 * or Game.Restart, feeds World.Run command strings such as "wait", "frames", "click", "send",
 * "gui" and "screen", and checks the log text World.Run returns, Game.Saved and the scene objects.
 * Saves are seeded by passing JSON to the boot helpers, so no fact relies on another's save.
 * Application.targetFrameRate and APP_VERSION are process-wide, so the facts that change them set
 * them back.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the main game scene, driven as the example drives it.</summary>
public class GameJobsTests
{
	/// <summary>
	/// Path of the speech bubble's text label under the Home screen; many facts read it with
	/// Game.Text.
	/// </summary>
	const string Bubble = "UIRoot/Home(Clone)/Stage/Fukidashi/Label";
	/// <summary>
	/// A JSON fragment without outer braces that seeds three gyarus; PassiveIncome shows this gives
	/// 3 kcal per second.
	/// </summary>
	const string Gyaru3 = "\"peoples\":{\"gyaru\":{\"id\":\"gyaru\",\"count\":3}}";

	[Fact] // about 4 s of loading screen, then the tutorial from its start on a new save
	public void LoadingThenTutorialStory()
	{
		Game.Start();
		// 3.9 s keeps the game on the loading screen, and the next 0.2 s crosses into Home, so the
		// switch falls between 3.9 and 4.1 s.
		var s = World.Run("wait 3.9", "screen");
		Assert.Contains("UIRoot/Screens [state Loading]", s);
		Assert.Contains("UIRoot/Loading(Clone)/Message: ", s);
		s = World.Run("wait 0.2", "screen");
		Assert.Contains("UIRoot/Screens [state Home]", s);
		Assert.Contains("UIRoot/Tutorial [state Story]", s);
		// The loading prefab is gone from the scene, not just hidden.
		Assert.DoesNotContain("Loading(Clone)", s);
	}

	[Fact] // story, 15 taps, buy a gyaru, complete; each step saved
	public void TutorialToComplete()
	{
		Game.Start();
		// 17 s lets loading and the story play out before the click moves the tutorial on.
		World.Run("wait 17", "click", "wait 1");
		Assert.Equal("TapHero", Game.State("Tutorial"));
		// Game.Saved already holds the new state, so each step is written when it happens, not
		// only on quit.
		Assert.Equal("TapHero", Game.Saved["tutorial_state"]);
		Assert.True(Game.Find<UISprite>("UIRoot/TutorialArrow/Arrow").enabled);
		Assert.StartsWith("俺をタップすると", Game.Text(Bubble));
		// Sixteen taps, three frames apart, are one more than the 15 the bubble asks for.
		for (int i = 0; i < 16; i++) World.Run("click Hero", "frames 3");
		World.Run("wait 2");
		Assert.Equal("よし、カロリーが増えたな！", Game.Text(Bubble));
		Assert.False(Game.Find<UISprite>("UIRoot/TutorialArrow/Arrow").enabled);
		// Closing the bubble is what advances the tutorial, and the arrow turns back on for the
		// next target.
		World.Run("send Fukidashi OnCloseClick", "wait 1");
		Assert.Equal("BuyCustomers", Game.Saved["tutorial_state"]);
		Assert.True(Game.Find<UISprite>("UIRoot/TutorialArrow/Arrow").enabled);
		// Opens the first room's dialog and buys one gyaru; the 5 s lets the dialog close and the
		// next line type out.
		World.Run("send Room(Clone) OnAddClick", "send PeopleDialog(Clone) OnBuyClick", "wait 5");
		Assert.Null(EngineHost.Find("PeopleDialog(Clone)"));
		Assert.StartsWith("これで、自動的にカロリーが", Game.Text(Bubble));
		World.Run("send Fukidashi OnCloseClick", "wait 1");
		Assert.Equal("Complete", Game.State("Tutorial"));
		Assert.Equal("Complete", Game.Saved["tutorial_state"]);
	}

	[Fact] // a tap eats: kcal, eating count, "+N kcal" text, Eat pose then back, a plate
	public void TapHeroEats()
	{
		// A bare Game.Home starts with no kcal, so one tap leaves exactly 1.
		Game.Home();
		var s = World.Run("click Hero", "screen");
		Assert.Contains("Hero/Ishiki [state Eat]", s);
		// The floating text has no space before kcal, unlike the header's " kcal".
		Assert.Contains("ProductionText(Clone)/Label: +1kcal", s);
		Assert.Equal(1, Game.Kcal);
		Assert.Equal(1, Game.Get<StatsData>().eatingCount);
		// Within 0.5 s the Eat pose is back to Idle and the tap has left a plate.
		World.Run("wait 0.5");
		Assert.Equal("Idle", Game.State("Ishiki"));
		Assert.NotNull(EngineHost.Find("Plate(Clone)"));
		Assert.Equal(1, Game.Get<StatsData>().maxPlateCount);
	}

	[Fact] // a burst of 40 taps gives 37 plates: a serifus1 line and the max plate count
	public void BurstOfTapsSpeaks()
	{
		Game.Home();
		// Forty taps give a maximum of 37, so maxPlateCount tracks plates at once, not taps.
		for (int i = 0; i < 40; i++) World.Run("click Hero", "frames 3");
		// Clicking the bubble shows its whole line so it can be matched exactly.
		World.Run("wait 0.3", "send Fukidashi OnFukidashiClick");
		Assert.Equal("Kime", Game.State("Ishiki"));
		// Only membership is checked, since the game picks which line of serifus1 to say.
		Assert.Contains(Game.Text(Bubble), Resources.Load<TextAsset>("serifus1").text.Split('\n'));
		Assert.Equal(37, Game.Get<StatsData>().maxPlateCount);
		// The bubble is closed before switching to Stats, where 37 reads "37枚".
		Assert.Contains("MaxPlateCount/Value: 37枚", World.Run("send Fukidashi OnCloseClick", "send Screens ChangeState Stats", "screen"));
	}

	[Fact] // each second kcal grows by the customers' KPS, shown in the header
	public void PassiveIncome()
	{
		Game.Home(Gyaru3);
		// Three gyarus at 1 kcal per second each give 3.
		Assert.Equal(3, Game.Payout());
		var s = World.Run("screen");
		Assert.Contains("Header/Kps: +3 kcal/秒", s);
		// Game.Kcal is read after the screen dump, so it must match the header's value at that
		// moment.
		Assert.Contains("Header/Kcal: " + Game.Kcal + " kcal", s);
	}

	[Fact] // buying gyarus spends their cost, counts them, seats them and names the room
	public void BuyCustomers()
	{
		// 100 kcal pays for three gyarus at 11, 13 and 15, that is 39, leaving 61.
		Game.Home("\"kcal\":\"100\"");
		// totalKcal goes through ToString and long.Parse, so its own numeric type doesn't matter
		// here.
		long total = long.Parse(Game.Get<KcalData>().totalKcal.ToString());
		var s = World.Run("send Room(Clone) OnAddClick", "send PeopleDialog(Clone) OnBuyClick", "send PeopleDialog(Clone) OnBuyClick", "send PeopleDialog(Clone) OnBuyClick", "screen");
		Assert.Contains("PeopleDialog(Clone)/Count: 3", s);
		// Each owned gyaru adds 2 to the price: 11, 13, 15, and 17 for the fourth.
		Assert.Contains("PeopleDialog(Clone)/Cost: 17", s);
		Assert.Contains("PeopleDialog(Clone)/Title: ギャル", s);
		Assert.Contains("RoomHeader(Clone)/Name: ギャル x3", s);
		// Expected kcal is 100 − 39 = 61, plus the rise in totalKcal since the start, which is the
		// income earned during the run.
		Assert.Equal(100 - 11 - 13 - 15 + long.Parse(Game.Get<KcalData>().totalKcal.ToString()) - total, Game.Kcal);
		var room = EngineHost.Find("Room(Clone)");
		Assert.Equal("cafe_room", room.transform.Find("Backdrop").GetComponent<UISprite>().spriteName);
		// Only active FrontDebu children count, one per owned gyaru.
		Assert.Equal(3, room.transform.Cast<Transform>().Count(t => t.name == "FrontDebu(Clone)" && t.gameObject.activeSelf));
		// SavedAt walks the nested save keys; the count comes back as a long.
		Assert.Equal(3L, Game.SavedAt("peoples", "gyaru", "count"));
	}

	[Fact] // a locked customer shows ??? and refuses to be bought until its requirement is met
	public void LockedCustomer()
	{
		// 400 kcal is not enough to get past the lock, so the buy click below must leave it
		// untouched.
		Game.Home("\"kcal\":\"400\"");
		var s = World.Run("send Room(Clone)#3 OnAddClick", "send PeopleDialog(Clone) OnBuyClick", "screen");
		Assert.Contains("PeopleDialog(Clone)/Title: ???", s);
		Assert.Contains("PeopleDialog(Clone)/Description: ???", s);
		Assert.Contains("PeopleDialog(Clone)/BuyButton [state Locked]", s);
		Assert.Contains("RoomHeader(Clone)/Name: ???", s);
		Assert.Equal(0, Game.Get<Peoples>().GetPeople("obasan").count);
		Assert.Equal(400, Game.Kcal);
		// One frame after gaining 1000 kcal, the open dialog's button shows Unlocked, so the lock
		// is checked again while the dialog stays open.
		Game.Get<KcalData>().Gain(1000);
		Assert.Contains("PeopleDialog(Clone)/BuyButton [state Unlocked]", World.Run("frames 1", "screen"));
	}

	[Fact] // buying the second hero level from its tile: cost spent, tiles change, tap yields more
	public void BuyUpgrade()
	{
		// 600 covers the 500 cost of the second level and leaves the 100 checked below.
		Game.Home("\"kcal\":\"600\"");
		World.Run("send Screens ChangeState Upgrades");
		// The tiles' StateManagers are captured once and read again after the purchase, so they
		// must update in place.
		var tiles = EngineHost.Find("HeroLevels").transform.Cast<Transform>().Select(t => t.GetComponent<StateManager>()).ToArray();
		// The first level is owned from the start, the second can be bought, the third is locked.
		Assert.Equal(new[] { "Owned", "Unlocked", "Locked" }, tiles.Select(t => t.currentStateName));
		var s = World.Run("click UIRoot/Upgrades(Clone)/HeroLevels/UpgradeUI(Clone)/Unlocked/Button", "frames 1", "screen");
		Assert.Contains("UpgradeDialog(Clone)/Title: 意識の目覚め", s);
		Assert.Contains("UpgradeDialog(Clone)/Cost: 500", s);
		Assert.Contains("UpgradeDialog(Clone)/Buy [state Unlocked]", s);
		World.Run("send UpgradeDialog(Clone) OnBuyClick", "frames 1");
		Assert.Null(EngineHost.Find("UpgradeDialog(Clone)"));
		Assert.Equal(100, Game.Kcal);
		Assert.Equal(new[] { "Owned", "Owned", "Unlocked" }, tiles.Select(t => t.currentStateName));
		// The debug window's eat button shows the new tap yield: 5 instead of 1.
		Assert.Contains("Button: 食べる (+5 kcal)", World.Run("gui"));
	}

	[Fact] // quit and launch again: kcal, counts, upgrades, tutorial state and first login are back
	public void SaveAndLoad()
	{
		Game.Home("\"kcal\":\"700\"");
		// Buy returns true when the purchase goes through; 700 covers 500 for the level and 11 for
		// the gyaru.
		Assert.True(Game.Get<Upgrades>().GetUpgrade("hero_2").Buy());
		Assert.True(Game.Get<Peoples>().GetPeople("gyaru").Buy());
		World.Run("click Hero", "frames 1");
		long kcal = Game.Kcal;
		var first = Game.Get<StatsData>().firstLogin;
		// Restart relaunches from the saved data with nothing seeded again.
		Game.Restart();
		Assert.Equal(kcal, Game.Kcal);
		Assert.Equal(1, Game.Get<Peoples>().GetPeople("gyaru").count);
		Assert.True(Game.Get<Upgrades>().GetUpgrade("hero_2").owned);
		Assert.Equal(1, Game.Get<StatsData>().eatingCount);
		Assert.Equal(first, Game.Get<StatsData>().firstLogin);
		// After loading, the tutorial stays Complete instead of starting the story again.
		World.Run("wait 4.1");
		Assert.Equal("Complete", Game.State("Tutorial"));
	}

	[Fact] // with 10 KPS, launched 1000 s after the last logout: kcal += 10 x 1000 x 3 %; paused, 2000 s away, resumed: += 600
	public void OfflineIncome()
	{
		// The save's logout is 1000 s ago with 10 gyarus, that is 10 kcal per second: 10 × 1000 ×
		// 3 % = 300.
		Game.Start("{" + Game.Done + ",\"logout\":" + Game.Ago(1000) + ",\"peoples\":{\"gyaru\":{\"id\":\"gyaru\",\"count\":10}}}");
		Assert.Equal(300, Game.Kcal);
		// The result is compared as a string, so its numeric type doesn't matter.
		Assert.Equal("300", Game.Get<BGSimulator>().result.income.ToString());
		World.Run("pause");
		// Moving logout back while paused makes the resume see 2000 s away: 10 × 2000 × 3 % = 600,
		// and 300 + 600 = 900.
		Game.Get<StatsData>().logout = DateTime.UtcNow.AddSeconds(-2000);
		World.Run("resume");
		Assert.Equal(900, Game.Kcal);
		// A 2 s margin allows for real time passing between the edit and the check.
		Assert.InRange(Game.Get<BGSimulator>().result.elapsed.TotalSeconds, 2000, 2002);
	}

	[Fact] // the scheduler brings a lunchbox; a tap on it (seeded roll: 300 s of income, video only) opens the video dialog
	public void Lunchbox()
	{
		Game.Home("\"peoples\":{\"gyaru\":{\"id\":\"gyaru\",\"count\":10}}");
		var box = Game.LunchboxObject();
		Assert.False(box.activeSelf);
		// A low frame rate makes each 30 s wait cost fewer frames. The loop ends once the box
		// shows or after 30 minutes, and the rate goes back to 60, which SmallComponents checks.
		Application.targetFrameRate = 2;
		for (int i = 0; i < 60 && !box.activeSelf; i++) World.Run("wait 30");
		Application.targetFrameRate = 60;
		Assert.True(box.activeSelf);
		Game.Payout();
		long before = Game.Kcal;
		World.Run("click Lunchbox");
		Assert.False(box.activeSelf);
		// 3000 kcal is 300 s of the 10 gyarus' income; this roll is video-only, so the tap alone
		// adds nothing.
		Assert.Equal("3000kcal", Game.Text("UIRoot/DialogPanel/LunchboxDialog(Clone)/Bonus/KcalBonus/Kcal"));
		Assert.Equal(before, Game.Kcal);
	}

	[Fact] // with videos always on, watch the video through Tapjoy, then receive the bonus shown
	public void LunchboxVideo()
	{
		Game.Home("\"peoples\":{\"gyaru\":{\"id\":\"gyaru\",\"count\":10}}");
		// A gui command with a label clicks that control in the debug window, here the toggle that
		// always offers a video.
		World.Run("gui 動画広告を常に表示する");
		// The box is switched on directly instead of waiting for the scheduler.
		Game.LunchboxObject().SetActive(true);
		Game.Payout();
		var s = World.Run("click Lunchbox", "frames 1", "screen");
		Assert.Contains("LunchboxDialog(Clone)/Buttons [state Unwatched]", s);
		var bonus = Game.Text("UIRoot/DialogPanel/LunchboxDialog(Clone)/Bonus/KcalBonus/Kcal");
		s = World.Run("send LunchboxDialog(Clone) OnWatchClick", "screen");
		// The video ad's start and end are read from the log World.Run returns.
		Assert.Contains("Tapjoy: show content of video_unit", s);
		Assert.Contains("Tapjoy: video ad completed", s);
		Assert.Contains("LunchboxDialog(Clone)/Buttons [state Watched]", s);
		long before = Game.Kcal;
		World.Run("send LunchboxDialog(Clone) OnReceiveClick", "frames 1");
		Assert.Null(EngineHost.Find("LunchboxDialog(Clone)"));
		// The gain goes through Game.Format so it matches the dialog's own formatting.
		Assert.Equal(bonus, Game.Format(Game.Kcal - before) + "kcal");
	}

	[Fact] // the bowl pulses, bursts into 60 particles and rains 80 fast foods
	public void Donburi()
	{
		Game.Home();
		var bowl = EngineHost.Find("Donburi");
		// Twenty frames after the first click the bowl beats, with its y scale above 1.5, and
		// doesn't shake.
		World.Run("click Donburi", "frames 20");
		Assert.True(bowl.GetComponent<DonburiHeartbeat>().enabled);
		Assert.False(bowl.GetComponent<DonburiShaking>().enabled);
		Assert.True(bowl.transform.localScale.y > 1.5f);
		World.Run("wait 1", "click Donburi");
		Assert.False(bowl.GetComponent<DonburiHeartbeat>().enabled);
		// The 60 circles are spawned as siblings of the bowl, under its parent.
		Assert.Equal(60, bowl.transform.parent.Cast<Transform>().Count(t => t.name == "Circle(Clone)"));
		Assert.True(bowl.transform.Find("Gauge").GetComponent<TweenAlpha>().enabled);
		World.Run("wait 3");
		// Speed 320 or more picks out the 80 foods from the burst among all the falling foods.
		Assert.Equal(80, EngineHost.Find("RainingFoods").GetComponent<RainingFoods>().foods.Count(f => f.speed >= 320));
	}

	[Fact] // foods drop 10 a second with the owned customers' sprites, fall, leave the screen, get eaten
	public void RainingFoods()
	{
		// The seeded customers own three sprites between them, and every food must use one of
		// them.
		Game.Home("\"peoples\":{\"gyaru\":{\"id\":\"gyaru\",\"count\":30},\"salaryman\":{\"id\":\"salaryman\",\"count\":1}}");
		var foods = EngineHost.Find("RainingFoods").GetComponent<RainingFoods>();
		World.Run("wait 1.5");
		int n = foods.foods.Count;
		// The lowest food, by local y, must fall more than 50 units in 1 s.
		var first = foods.foods.OrderBy(f => f.transform.localPosition.y).First();
		float y = first.transform.localPosition.y;
		World.Run("wait 1");
		// 10 a second over 1 s, with a margin of one either way for frame timing.
		Assert.InRange(foods.foods.Count - n, 9, 11);
		Assert.True(first.transform.localPosition.y < y - 50);
		Assert.All(foods.foods, f => Assert.Contains(f.GetComponent<UISprite>().spriteName, new[] { "pancake2", "ramen1", "onigiri" }));
		// A tap eats a food in the band from y 0 to 500; exactly one there is destroyed, which
		// shows as false under Unity's object bool test.
		var band = foods.foods.Where(f => f.transform.localPosition.y >= 0 && f.transform.localPosition.y <= 500).ToArray();
		Assert.NotEmpty(band);
		World.Run("click Hero");
		Assert.Equal(1, band.Count(f => !f));
		var low = foods.foods.First();
		// Below −700 the food is destroyed on the next frame and removed from the list.
		low.transform.localPosition = new Vector3(0, -701, 0);
		World.Run("frames 1");
		Assert.False(low);
		Assert.DoesNotContain(low, foods.foods);
	}

	[Fact] // after the tutorial the hero says the server's line of the day, with share buttons
	public void DailyMessage()
	{
		Game.Home();
		var s = World.Run("wait 1.5", "screen");
		// The expected line is the text after " -> 200 " on the last log line for GET /daily.
		var daily = World.serverLog.ToString().Split('\n').Last(l => l.Contains("GET /daily -> 200 ")).Split(" -> 200 ")[1].Trim();
		Assert.Contains("Hero/Ishiki [state Kime]", s);
		World.Run("send Fukidashi OnFukidashiClick", "wait 1");
		Assert.Equal(daily, Game.Text(Bubble));
		// Alpha 1 means the share and close buttons are fully visible.
		Assert.Equal(1f, Game.Find<UISprite>("UIRoot/Home(Clone)/Stage/Fukidashi/SNS").alpha);
		Assert.Equal(1f, Game.Find<UISprite>("UIRoot/Home(Clone)/Stage/Fukidashi/CloseButton").alpha);
	}

	[Fact] // sharing the bubble on Twitter posts it and boosts income x5 for 60 s; Facebook and LINE post
	public void ShareSpeech()
	{
		Game.Home(Gyaru3);
		// 1.5 s lets the daily bubble appear before it is shared.
		var s = World.Run("wait 1.5", "send Fukidashi OnTwitterClick", "screen");
		Assert.Contains("AndroidTwitterManager: posted with image: ", s);
		Assert.Contains(" http://app.example/lg/dpj", s);
		Assert.Contains("SubHeader/Label: 自動生産カロリー5倍 (あと60秒)", s);
		// The boost multiplies 3 kcal per second by 5, giving 15.
		Assert.Contains("Header/Kps: +15 kcal/秒", s);
		Assert.Equal(15, Game.Payout());
		s = World.Run("send Fukidashi OnFacebookClick", "send Fukidashi OnLineClick");
		Assert.Contains("SPFacebook: posted image: ", s);
		// LINE shares by opening a URL, not through a plugin.
		Assert.Contains("Application.OpenURL: http://line.me/R/msg/text/?", s);
	}

	[Fact] // the bubble types its text out, a click shows it all, close hides it and the pose returns
	public void SpeechBubbleTyping()
	{
		const string full = "俺をタップするとカロリーが増えるぞ！\nまずは15回タップしてみるんだ！";
		// Seeding TapHero makes the bubble show the TapHero line right after loading.
		Game.Start("{\"tutorial_state\":\"TapHero\"}");
		World.Run("wait 4.3");
		var typed = Game.Text(Bubble);
		Assert.NotEmpty(typed);
		// At 4.3 s the line is only partly typed: a proper prefix of the full text.
		Assert.True(typed.Length < full.Length && full.StartsWith(typed));
		Assert.Equal("Kime", Game.State("Ishiki"));
		// The component is kept, because once the bubble closes Find returns null, yet Show still
		// works on it.
		var bubble = Game.Find<Fukidashi>("Fukidashi");
		World.Run("send Fukidashi OnFukidashiClick");
		Assert.Equal(full, Game.Text(Bubble));
		World.Run("send Fukidashi OnCloseClick", "frames 1");
		Assert.Null(EngineHost.Find("Fukidashi"));
		Assert.Equal("Idle", Game.State("Ishiki"));
		// A short text ending in a newline is fully shown within 0.5 s.
		bubble.Show("はい\n", false);
		World.Run("wait 0.5");
		Assert.Equal("はい\n", Game.Text(Bubble));
	}

	[Fact] // the statistics screen shows total, highest, days played, eating count and max plates
	public void Stats()
	{
		// first_login is 3 days and 1 hour ago, and shows as "3日", so part days are dropped.
		Game.Home("\"kcal\":\"5\",\"total_kcal\":\"123456\",\"highest_kcal\":\"2000000\",\"first_login\":" + Game.Ago(3 * 86400 + 3600) + ",\"eating_count\":42,\"max_plate_count\":37");
		var s = World.Run("send Screens ChangeState Stats", "frames 1", "screen");
		// 123456 reads 12万3456, and 2000000 reads 200万 with its empty lower group left out.
		Assert.Contains("TotalKcal/Value: 12万3456kcal", s);
		Assert.Contains("HighestKcal/Value: 200万kcal", s);
		Assert.Contains("ElapsedDays/Value: 3日", s);
		Assert.Contains("EatingCount/Value: 42回", s);
		Assert.Contains("MaxPlateCount/Value: 37枚", s);
	}

	[Fact] // a resume shows an interstitial; once an obasan is bought, a review request instead
	public void PopupOnResume()
	{
		Game.Home("\"kcal\":\"2000\"");
		// A pause and resume counts as a reboot; two frames let the popup appear.
		var s = World.Run("pause", "resume", "frames 2");
		Assert.Contains("GoogleMobileAds: show interstitial", s);
		Assert.DoesNotContain("AndroidRateUsPopUp", s);
		// Here 2000 kcal is enough for the obasan: open the fourth room, buy, close.
		World.Run("send Room(Clone)#3 OnAddClick", "send PeopleDialog(Clone) OnBuyClick", "send PeopleDialog(Clone) OnCloseClick");
		Assert.Equal(1, Game.Get<Peoples>().GetPeople("obasan").count);
		s = World.Run("pause", "resume", "frames 2");
		Assert.Contains("AndroidRateUsPopUp: レビューのお願い / ", s);
		Assert.DoesNotContain("show interstitial", s);
		// isPopupShown stays true while the review request is open.
		Assert.True(Game.Find<ShowPopupOnReboot>("ShowPopupOnReboot").isPopupShown);
	}

	[Fact] // answering Rated opens the store page and remembers the answer for this version
	public void ReviewRated()
	{
		// With an obasan already in the save, the review request shows on the launch itself, in
		// the log Game.Home returns.
		Assert.Contains("AndroidRateUsPopUp: レビューのお願い / ", Game.Home("\"peoples\":{\"obasan\":{\"id\":\"obasan\",\"count\":1}}"));
		var s = World.Run("send AndroidRateUsPopUp OnRatePopUpCallBack RATED");
		Assert.Contains("Application.OpenURL: market://details?id=", s);
		// The answer is stored under reviewedOnVersion1 as the string "True".
		Assert.Equal("True", PlayerPrefs.GetString("reviewedOnVersion1"));
		Assert.False(Game.Find<ShowPopupOnReboot>("ShowPopupOnReboot").isPopupShown);
		Assert.Null(EngineHost.Find("AndroidRateUsPopUp"));
	}

	[Fact] // on iPhone the options flag comes from the server's row for the app's version (on for 1.0, off for 0.9); elsewhere it is on without asking
	public void RemoteOptions()
	{
		// Only server log text written after this point is searched.
		int from = World.serverLog.ToString().Length;
		Game.Start(null, "IPhonePlayer");
		Assert.Contains("NendAdIcon NendAdIcon shown", World.Run("wait 4.1"));
		Assert.Contains("GET /version_table/row?version=1.0 -> 200", World.serverLog.ToString().Substring(from));
		Assert.True(Game.Get<DebuClickerRemoteController>().showOptions);
		Assert.Equal(true, Game.Get<DebuClickerRemoteController>().fetchRow.row["options"]);
		from = World.serverLog.ToString().Length;
		// On the default platform the flag is set at once and the row fetcher stays inactive, so
		// no version_table request is made.
		Game.Start();
		Assert.True(Game.Get<DebuClickerRemoteController>().done && Game.Get<DebuClickerRemoteController>().showOptions);
		Assert.False(Game.Get<DebuClickerRemoteController>().fetchRow.gameObject.activeSelf);
		World.Run("wait 0.5");
		Assert.DoesNotContain("version_table", World.serverLog.ToString().Substring(from));
		// Version 0.9 gets a row with options false; it is reset in finally so later facts see the
		// default.
		Environment.SetEnvironmentVariable("APP_VERSION", "0.9");
		try
		{
			Game.Start(null, "IPhonePlayer");
			Assert.DoesNotContain("NendAdIcon NendAdIcon shown", World.Run("wait 4.1"));
			Assert.Equal(false, Game.Get<DebuClickerRemoteController>().fetchRow.row["options"]);
			Assert.False(Game.Get<DebuClickerRemoteController>().showOptions);
		}
		finally
		{
			Environment.SetEnvironmentVariable("APP_VERSION", null);
		}
	}

	[Fact] // the debug window: kcal readout, add kcal, eat, buy people, free upgrade, stats, hidden, video toggle
	public void DebugWindow()
	{
		Game.Home(Gyaru3);
		var s = World.Run("gui");
		Assert.Contains(" kcal (+3 kps)", s);
		foreach (var tab in new[] { "ホーム", "人々", "強化", "統計", "隠し" }) Assert.Contains("Button: " + tab, s);
		Game.Payout();
		long kcal = Game.Kcal;
		// +1000 and one eat at 1 kcal add up to 1001.
		World.Run("gui +1000", "gui 食べる (+1 kcal)");
		Assert.Equal(kcal + 1001, Game.Kcal);
		Assert.Equal(1, Game.Get<StatsData>().eatingCount);
		Assert.Contains("Label: 意識の高いギャル x3 (+3 kps)", World.Run("gui 人々", "gui"));
		// The fourth gyaru costs 17, as in BuyCustomers.
		World.Run("gui 増やす (-17 kcal)");
		Assert.Equal(4, Game.Get<Peoples>().GetPeople("gyaru").count);
		kcal = Game.Kcal;
		// The debug purchase takes no kcal.
		World.Run("gui 強化", "gui 無料で購入 (デバッグ用)");
		Assert.True(Game.Get<Upgrades>().GetUpgrade("hero_2").owned);
		Assert.Equal(kcal, Game.Kcal);
		Assert.Contains("Label: 食事回数: 1", World.Run("gui 統計", "gui"));
		Assert.Contains("Label: ログアウト日時: --", World.Run("gui 隠し", "gui"));
		World.Run("gui ホーム", "gui 動画広告を常に表示する");
		// global:: is needed because the Lunchbox fact method in this class hides the type of the
		// same name.
		Assert.True(global::Lunchbox.showVideoAlways);
		Assert.Contains("Toggle [x]: 動画広告を常に表示する", World.Run("frames 1", "gui"));
	}

	[Fact] // the other-apps button shows the promotion wall and skips the next reboot popup once
	public void OtherAppsButton()
	{
		Game.Home();
		Assert.Contains("APUnityPlugin: app-promotion wall shown", World.Run("click OtherAppsButton"));
		// The first resume after the wall skips the interstitial; the next one shows it again.
		Assert.DoesNotContain("show interstitial", World.Run("pause", "resume", "frames 2"));
		Assert.Contains("show interstitial", World.Run("pause", "resume", "frames 2"));
	}

	[Fact] // the nend icon is shown on Home only
	public void HomeAdIcon()
	{
		Assert.Contains("NendAdIcon NendAdIcon shown", Game.Home());
		Assert.Contains("NendAdIcon NendAdIcon hidden", World.Run("send Screens ChangeState Upgrades"));
		// Going from Upgrades to Stats logs nothing for the icon, since it is already hidden.
		Assert.DoesNotContain("NendAdIcon", World.Run("send Screens ChangeState Stats"));
		Assert.Contains("NendAdIcon NendAdIcon shown", World.Run("send Screens ChangeState Home"));
	}

	[Fact] // the scene's small components do what their code says
	public void SmallComponents()
	{
		Game.Start();
		var tips = Game.Text("UIRoot/Loading(Clone)/Tips");
		Assert.NotEmpty(tips);
		World.Run("frames 2");
		// Two frames in, the loading message has typed one to three characters.
		Assert.InRange(Game.Text("UIRoot/Loading(Clone)/Message").Length, 1, 3);
		World.Run("wait 3");
		Assert.Equal("読み込み中……", Game.Text("UIRoot/Loading(Clone)/Message"));
		Assert.Equal(tips, Game.Text("UIRoot/Loading(Clone)/Tips"));
		var writer = Game.Find<TypeWriter>("UIRoot/Loading(Clone)/Message");
		// After text is added, two frames are enough for the writer to report done.
		writer.fullText += "\n";
		World.Run("frames 2");
		Assert.True(writer.done);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Contains("Label: FPS: 59", World.Run("gui"));
		Assert.NotNull(EngineHost.Find("UIRoot/DialogPanel"));
		Assert.NotNull(EngineHost.Find("Debug/DebugWindow"));
		// EditorGuide is absent here and present under WindowsEditor below.
		Assert.Null(EngineHost.Find("EditorGuide"));
		World.Run("wait 1.1");
		Assert.NotNull(EngineHost.Find("UIRoot/Home(Clone)/Campaign"));
		var scroll = EngineHost.Find("UIRoot/Home(Clone)/ScrollView").transform;
		var headers = EngineHost.Find("RoomHeaders").transform.Cast<Transform>().ToArray();
		float y1 = headers[1].localPosition.y;
		// With the scroll moved up 700, the first header stays at 0 while the second moves by the
		// full 700.
		scroll.localPosition = new Vector3(0, 700, 0);
		World.Run("frames 1");
		Assert.Equal(scroll.position, EngineHost.Find("UIRoot/Home(Clone)/Stage").transform.position);
		Assert.Equal(0f, headers[0].localPosition.y);
		Assert.Equal(y1 + 700, headers[1].localPosition.y, 3);
		var rooms = Game.Find<Camera>("UIRoot/RoomsCamera");
		Assert.True(rooms.rect.width > 0 && rooms.rect.height > 0 && rooms.rect.height < 1);
		// The rooms camera's orthographic size equals its viewport height.
		Assert.Equal(rooms.rect.height, rooms.orthographicSize, 4);
		World.Run("send Room(Clone) OnAddClick");
		var dialog = EngineHost.Find("PeopleDialog(Clone)").transform;
		// The dialog opens at scale 0 and reaches full size within 0.3 s.
		Assert.Equal(Vector3.zero, dialog.localScale);
		Assert.Contains("PeopleDialog(Clone)/CloseButtons [state RightTop]", World.Run("wait 0.3", "screen"));
		Assert.Equal(Vector3.one, dialog.localScale);
		World.Run("send Screens ChangeState Upgrades");
		Assert.NotNull(EngineHost.Find("UIRoot/Upgrades(Clone)/HeaderSlot/Header(Clone)/Kcal"));
		Game.Start(null, "WindowsEditor");
		Assert.NotNull(EngineHost.Find("EditorGuide"));
		World.New("IPhonePlayer");
		// On iPhone ignoreOnAndroid doesn't apply, so the far-off date disables the object;
		// ignoreOnIOS keeps it active.
		Assert.False(ComponentScene.Build("DisableBeforeDate", Out.Fields("ignoreOnAndroid", "true", "enableYear", "2999", "enableMonth", "1", "enableDay", "1")).activeSelf);
		Assert.True(ComponentScene.Build("DisableBeforeDate", Out.Fields("ignoreOnIOS", "true", "enableYear", "2999", "enableMonth", "1", "enableDay", "1")).activeSelf);
	}

	[Fact] // analytics hits go through the analytics stand-in
	public void Analytics()
	{
		Game.Start();
		var s = World.Run("send GA TrackAppview Home");
		Assert.Contains("GA.TrackAppview: Home", s);
		// The log holds both the call and the query string built from it.
		Assert.Contains("&t=appview&cd=Home", s);
		// World.Log collects the log of a direct call that goes through no World command.
		s = World.Log(() => EngineHost.Find("GA").GetComponent<GA>().TrackEvent("shop", "buy", "hero_2", 500));
		Assert.Contains("GA.TrackEvent: shop, buy, hero_2, 500", s);
		Assert.Contains("&t=event&ec=shop&ea=buy&el=hero_2&ev=500", s);
	}
}
