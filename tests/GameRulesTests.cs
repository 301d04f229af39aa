/*
 * Checks the game's rules from outside. Each test builds a fresh world with Game.Start or
 * Game.Home, usually from a save JSON written before the scene is built. It then reads services
 * through Game.Get and drives frames, clicks and messages with World.Run. It checks values, screen
 * text, log output and the written save file. Big numbers are compared through ToString, while
 * Game.Kcal parses kcal into a long. Every test starts its own world and test parallelization is
 * off, so no state carries from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths the game's jobs rest on.</summary>
public class GameRulesTests
{
	/// <summary>
	/// Label of the home screen's speech bubble, read by the tutorial, speech and share tests.
	/// </summary>
	const string Bubble = "UIRoot/Home(Clone)/Stage/Fukidashi/Label";

	[Fact] // customers: cost grows e^0.14 a purchase; unaffordable or locked buys refused; the four requirement kinds
	public void CustomerCostAndRequirements()
	{
		// The first customer costs 11, so 5 kcal is too little: the buy must be refused and leave
		// both count and kcal unchanged.
		Game.Start("{" + Game.Done + ",\"kcal\":\"5\"}");
		var p = Game.Get<Peoples>();
		var gyaru = p.GetPeople("gyaru");
		Assert.Equal("11", gyaru.GetCurrentCost().ToString());
		Assert.False(gyaru.Buy());
		Assert.Equal(0, gyaru.count);
		Assert.Equal(5, Game.Kcal);
		// Writing data.count directly skips Buy. Nine purchases raise the price by e^(0.14·9) =
		// e^1.26, about 3.5 times, which shows as 40.
		gyaru.data.count = 9;
		Assert.Equal("40", gyaru.GetCurrentCost().ToString());
		gyaru.data.count = 0;
		var salaryman = p.GetPeople("salaryman");
		// A locked customer's requirement text names the unmet condition; one gyaru already
		// satisfies it.
		Assert.Equal("ギャル1人", salaryman.GetLockedRequirement().GetDescription(Services.main));
		gyaru.data.count = 1;
		Assert.True(salaryman.IsUnlocked());
		var obasan = p.GetPeople("obasan");
		// 5 + 495 = 500 kcal, all spent. obasan still unlocks with current kcal at 0, so its
		// condition does not read current kcal.
		Assert.Equal("--", obasan.GetLockedRequirement().GetDescription(Services.main));
		Game.Get<KcalData>().Gain(495);
		Assert.True(Game.Get<KcalData>().Spend(500));
		Assert.True(obasan.IsUnlocked());
		var rikishi = p.GetPeople("rikishi");
		// At 99 meals the meal-count requirement is still reported; exactly 100 meets it.
		Game.Get<StatsData>().eatingCount = 99;
		Assert.Equal("食事100回", rikishi.GetLockedRequirement().GetDescription(Services.main));
		Game.Get<StatsData>().eatingCount = 100;
		Assert.True(rikishi.IsUnlocked());
		var shacho = p.GetPeople("shacho");
		// There is plenty of kcal, but hero_2 is missing, so Buy fails. Once hero_2 is owned, the
		// next unmet condition (five obasan) is shown, so requirements are reported one at a time.
		Game.Get<KcalData>().Gain(1000000);
		Assert.Equal("意識の目覚め入手", shacho.GetLockedRequirement().GetDescription(Services.main));
		Assert.False(shacho.Buy());
		Game.Get<Upgrades>().GetUpgrade("hero_2").BuyForFree();
		Assert.Equal("おばさん5人", shacho.GetLockedRequirement().GetDescription(Services.main));
		obasan.data.count = 5;
		Assert.True(shacho.Buy());
		Assert.Equal(1, shacho.count);
	}

	[Fact] // upgrades: tile states by reveal/buy requirements, dialog for a locked one, buying refused when locked, owned or unaffordable
	public void UpgradeStates()
	{
		// 4000 kcal is below big_spoon's 5000. The Upgrades screen puts its tiles under Others,
		// read here in child order.
		Game.Home("\"kcal\":\"4000\"");
		World.Run("send Screens ChangeState Upgrades");
		var tiles = EngineHost.Find("Others").transform.Cast<Transform>().Select(t => t.GetComponent<StateManager>()).ToArray();
		// The second tile starts Hidden, not Locked, because its reveal condition is not yet met
		// either.
		Assert.Equal(new[] { "Locked", "Hidden", "Locked", "Locked" }, tiles.Select(t => t.currentStateName));
		// Clicking a locked tile still opens the dialog. It masks title and cost, gives only the
		// requirement and keeps its Buy button in the Locked state.
		var s = World.Run("click UIRoot/Upgrades(Clone)/Others/UpgradeUI(Clone)/Locked/Button", "frames 1", "screen");
		Assert.Contains("UpgradeDialog(Clone)/Title: ???", s);
		Assert.Contains("UpgradeDialog(Clone)/Description: 食事50回でアンロック。", s);
		Assert.Contains("UpgradeDialog(Clone)/Cost: ???", s);
		Assert.Contains("UpgradeDialog(Clone)/Buy [state Locked]", s);
		// Buying through a locked upgrade's dialog changes neither ownership nor kcal.
		World.Run("send UpgradeDialog(Clone) OnBuyClick");
		Assert.False(Game.Get<Upgrades>().GetUpgrade("my_chopsticks").owned);
		Assert.Equal(4000, Game.Kcal);
		// Tile states refresh on a frame, hence frames 1 after changing the meal count. Both of
		// the first two tiles then become Unlocked, including the one that was Hidden.
		Game.Get<StatsData>().eatingCount = 100;
		World.Run("frames 1");
		Assert.Equal(new[] { "Unlocked", "Unlocked", "Locked", "Locked" }, tiles.Select(t => t.currentStateName));
		var spoon = Game.Get<Upgrades>().GetUpgrade("big_spoon");
		// big_spoon costs 5000: refused at 4000, bought at 5000 leaving 0, then refused again once
		// owned.
		Assert.False(spoon.Buy());
		Assert.Equal(4000, Game.Kcal);
		Game.Get<KcalData>().Gain(1000);
		Assert.True(spoon.Buy());
		Assert.False(spoon.Buy());
		Assert.Equal(0, Game.Kcal);
		World.Run("frames 1");
		Assert.Equal(new[] { "Unlocked", "Owned", "Locked", "Locked" }, tiles.Select(t => t.currentStateName));
	}

	[Fact] // abilities: hero level base, flat additions before doublings, eating booster; people multiplier (largest), KPS percent, hero percent, income booster
	public void Abilities()
	{
		// Ten gyaru and two salaryman give a people KPS of 20 before any upgrade.
		Game.Start("{" + Game.Done + ",\"peoples\":{\"gyaru\":{\"id\":\"gyaru\",\"count\":10},\"salaryman\":{\"id\":\"salaryman\",\"count\":2}}}");
		var up = Game.Get<Upgrades>();
		var eater = Game.Get<Eater>();
		var income = Game.Get<Income>();
		// Eating production starts at 1 and follows the hero level (5 with hero_2); my_chopsticks
		// adds 2 to give 7.
		Assert.Equal("1", eater.GetProduction().ToString());
		up.GetUpgrade("hero_2").BuyForFree();
		Assert.Equal("5", eater.GetProduction().ToString());
		up.GetUpgrade("my_chopsticks").BuyForFree();
		Assert.Equal("7", eater.GetProduction().ToString());
		up.GetUpgrade("big_spoon").BuyForFree();
		up.GetUpgrade("hero_3").BuyForFree();
		Assert.Equal("54", eater.GetProduction().ToString());
		// The booster's factor 3 applies to the eat: 54 × 3 = 162, credited both to kcal and to
		// the eating total.
		Game.Get<EatingProductionBooster>().Activate(3, 10);
		Assert.Equal("162", eater.Eat().ToString());
		Assert.Equal(162, Game.Kcal);
		Assert.Equal("162", Game.Get<StatsData>().totalEatingProduction.ToString());
		Assert.Equal("20", Game.Get<Peoples>().allKPSOfPeoples.ToString());
		// gyaru_magazine lifts people KPS from 20 to 30; all_you_can_eat then adds 10 % to give
		// 33.
		up.GetUpgrade("gyaru_magazine").BuyForFree();
		Assert.Equal("30", Game.Get<Peoples>().allKPSOfPeoples.ToString());
		up.GetUpgrade("all_you_can_eat").BuyForFree();
		Assert.Equal("33", Game.Get<Peoples>().allKPSOfPeoples.ToString());
		// Income (41) exceeds people KPS (33) by the hero percent's share.
		Assert.Equal("41", income.income.ToString());
		Assert.Equal("25", Game.Get<Peoples>().GetPeople("gyaru").displayAllKPSOfPersons.ToString());
		// The income booster multiplies income by 5. The result is 206 rather than 205, as the
		// value behind the shown 41 is a little higher. bgIncome stays at the 33 of people KPS,
		// with neither booster nor hero share.
		Game.Get<IncomeBooster>().Activate(5, 60);
		Assert.Equal("206", income.income.ToString());
		Assert.Equal("33", income.bgIncome.ToString());
	}

	[Fact] // income: offline income at 3 % of whole seconds, none on a first run; a quit after a pause keeps the stamp
	public void IncomeAndOfflineIncome()
	{
		// A save with no logout stamp counts as a first run: no offline result and no kcal paid.
		Game.Start("{" + Game.Done + ",\"peoples\":{\"gyaru\":{\"id\":\"gyaru\",\"count\":10}}}");
		Assert.Null(Game.Get<BGSimulator>().result);
		Assert.Equal(0, Game.Kcal);
		// Ten gyaru make 10 KPS. 100.9 s keeps 100 whole seconds, and 3 % of 100 × 10 is 30.
		Assert.Equal("30", Game.Get<Income>().CalculateBGIncome(TimeSpan.FromSeconds(100.9)).ToString());
		// Pausing writes the logout stamp at the current time. The quit that follows must not
		// replace it, and the file stores it as DateTime.ToBinary.
		World.Run("pause");
		var stats = Game.Get<StatsData>();
		Assert.InRange((DateTime.UtcNow - stats.logout.Value).TotalSeconds, 0, 5);
		var stamp = stats.logout;
		World.Run("quit");
		Assert.Equal(stamp, stats.logout);
		Assert.Equal(stamp.Value.ToBinary(), (long)Game.Saved["logout"]);
	}

	[Fact] // KcalData: gain raises total and highest, spend only when affordable, reduce clamps at zero, clear keeps total and highest
	public void KcalGainSpendReduce()
	{
		Game.Start();
		var k = Game.Get<KcalData>();
		// 100 − 60 leaves 40, too little for 50, so the second spend is refused and changes
		// nothing.
		k.Gain(100);
		Assert.True(k.Spend(60));
		Assert.False(k.Spend(50));
		Assert.Equal("40", k.kcal.ToString());
		// Highest tracks the peak of current kcal (40 + 80 = 120); total sums every gain (100 + 80
		// = 180). Spending lowers neither.
		k.Gain(80);
		Assert.Equal("120", k.highestKcal.ToString());
		Assert.Equal("180", k.totalKcal.ToString());
		k.Reduce(20);
		Assert.Equal("100", k.kcal.ToString());
		// Reducing by more than is held stops at 0 instead of going negative.
		k.Reduce(500);
		Assert.Equal("0", k.kcal.ToString());
		// Clear zeroes only kcal: the 7 still adds to total (187), and highest stays 120.
		k.Gain(7);
		k.Clear();
		Assert.Equal("0", k.kcal.ToString());
		Assert.Equal("187", k.totalKcal.ToString());
		Assert.Equal("120", k.highestKcal.ToString());
		// A negative gain throws without touching the totals, so total stays 187.
		Assert.Throws<InvalidOperationException>(() => k.Gain(-1));
		Assert.Equal("187", k.totalKcal.ToString());
	}

	[Fact] // save: written at the end of a frame with changes, in the game's JSON shape; big numbers kept; quit saves; unreadable file starts afresh
	public void SaveRoundTripAndAutosave()
	{
		// A 30-digit kcal, beyond the range of long, must survive being written back as a string.
		Game.Start("{" + Game.Done + ",\"kcal\":\"123456789012345678901234567890\"}");
		// The first frame writes the file, including hero_1 owned from the start and a first-login
		// stamp near the current time.
		World.Run("frames 1");
		Assert.Equal(true, Game.SavedAt("upgrades", "hero_1", "owned"));
		Assert.InRange((DateTime.UtcNow - DateTime.FromBinary((long)Game.Saved["first_login"])).TotalSeconds, 0, 5);
		// A gain marks the data changed, but the file is rewritten only at the end of the next
		// frame, which also clears the changed flag.
		Game.Get<KcalData>().Gain(1);
		Assert.Equal("123456789012345678901234567890", Game.Saved["kcal"]);
		World.Run("frames 1");
		Assert.Equal("123456789012345678901234567891", Game.Saved["kcal"]);
		Assert.False(Game.Get<KcalData>().changed);
		Game.Get<TutorialData>().state = "TapHero";
		World.Run("frames 1");
		Assert.Equal("TapHero", Game.Saved["tutorial_state"]);
		// No frame runs after this change, so quit must save it; here the logout key appears only
		// with that quit.
		Game.Get<StatsData>().eatingCount = 3;
		Assert.False(Game.Saved.ContainsKey("logout"));
		World.Run("quit");
		Assert.Equal("TapHero", Game.Saved["tutorial_state"]);
		Assert.Equal(3L, Game.Saved["eating_count"]);
		Assert.True(Game.Saved.ContainsKey("logout"));
		var date = new DateTime(2020, 1, 2, 0, 0, 0, DateTimeKind.Utc);
		// When the key is missing, the factory's value is returned.
		Assert.Equal(date, new Dictionary<string, object>().GetNullableDateTimeOrDefault("none", () => date));
		// An unparsable save does not stop the launch; the game starts anew with 0 kcal and back
		// in the tutorial.
		Game.Start("not json");
		Assert.Equal(0, Game.Kcal);
		Assert.True(Game.Get<TutorialData>().isInTutorial);
	}

	[Fact] // lunchbox (seeded rolls): contents by weight 30/15/15/25/10/5; video needed by 0/5/10/100/100/100 %; closing the dialog gives nothing; a bonus is received once
	public void LunchboxWeightsAndVideoPath()
	{
		Game.Home("\"peoples\":{\"gyaru\":{\"id\":\"gyaru\",\"count\":10}}");
		var box = Game.LunchboxObject();
		var seen = new Dictionary<string, int>();
		// The box is reactivated before each of 400 clicks. World.New fixes the random seed, so
		// the rolls repeat and exact counts can be asserted.
		for (int i = 0; i < 400; i++)
		{
			box.SetActive(true);
			long before = Game.Kcal;
			World.Run("click Lunchbox");
			string key;
			// A roll that needs a video opens the dialog. Closing it pays nothing from the box, so
			// the gain stays under 600, the smallest plain payout.
			if (EngineHost.Find("LunchboxDialog(Clone)"))
			{
				key = "video " + Game.Text("UIRoot/DialogPanel/LunchboxDialog(Clone)/Bonus/KcalBonus/Kcal");
				World.Run("send LunchboxDialog(Clone) OnCloseClick");
				Assert.True(Game.Kcal - before < 600);
			}
			else key = "kcal " + (Game.Kcal - before) / 600 * 60;
			seen[key] = seen.TryGetValue(key, out int n) ? n + 1 : 1;
		}
		// The counts sum to 400. Video bonuses of 1200 to 12000 kcal are 120 to 1200 seconds of
		// income, and no 60 s roll asked for a video.
		var expected = new Dictionary<string, int> { { "kcal 60", 121 }, { "kcal 120", 55 }, { "kcal 180", 53 }, { "video 1200kcal", 2 }, { "video 1800kcal", 10 },
			{ "video 3000kcal", 105 }, { "video 6000kcal", 31 }, { "video " + Game.Format(12000) + "kcal", 23 } };
		Assert.Equal(expected, seen);
		// With videos forced on, every click opens the dialog, so the 60 s kind (600 kcal) shows
		// up too; the last dialog is left open.
		World.Run("gui 動画広告を常に表示する");
		var videos = new List<string>();
		for (int i = 0; i < 40; i++)
		{
			box.SetActive(true);
			World.Run("click Lunchbox");
			videos.Add(Game.Text("UIRoot/DialogPanel/LunchboxDialog(Clone)/Bonus/KcalBonus/Kcal"));
			if (i < 39) World.Run("send LunchboxDialog(Clone) OnCloseClick");
		}
		Assert.Contains("600kcal", videos);
		var dialog = EngineHost.Find("LunchboxDialog(Clone)").GetComponent<LunchboxDialog>();
		// After watching, Payout runs frames until kcal next changes, then the start is taken.
		// Receiving twice must credit the shown bonus only once.
		World.Run("send LunchboxDialog(Clone) OnWatchClick");
		Game.Payout();
		long start = Game.Kcal;
		dialog.OnReceiveClick();
		dialog.OnReceiveClick();
		Assert.Equal(videos.Last(), Game.Format(Game.Kcal - start) + "kcal");
	}

	[Fact] // tutorial: each saved state resumes after loading, with its bubble; tap count starts at the resume; a failed buy closes the dialog
	public void TutorialResumesFromSavedState()
	{
		var bubbles = new Dictionary<string, string> { { "TapHero", "俺をタップすると" }, { "BuyCustomers", "「＋」ボタンをタップしてみてくれ。" } };
		foreach (var state in new[] { "Story", "TapHero", "BuyCustomers", "Complete" })
		{
			// eating_count 10 is saved, yet the TapHero step counts only taps made after this
			// launch.
			Game.Start("{\"tutorial_state\":\"" + state + "\",\"eating_count\":10}");
			// wait 4.1 passes the loading screen, as in Game.Home.
			World.Run("wait 4.1", "send Fukidashi OnFukidashiClick");
			Assert.Equal(state, Game.State("Tutorial"));
			// Only the Story state shows the story root; Complete shows no bubble at all.
			Assert.Equal(state == "Story", EngineHost.Find("UIRoot/Story") != null);
			if (bubbles.ContainsKey(state)) Assert.Contains(bubbles[state], Game.Text(Bubble));
			else Assert.Null(EngineHost.Find("Fukidashi"));
			if (state == "TapHero")
			{
				// Fourteen taps, three frames apart, still leave the instruction. The fifteenth
				// moves it on, so the count starts from zero at the resume.
				for (int i = 0; i < 14; i++) World.Run("click Hero", "frames 3");
				World.Run("frames 1", "send Fukidashi OnFukidashiClick");
				Assert.StartsWith("俺をタップすると", Game.Text(Bubble));
				World.Run("click Hero", "frames 1", "send Fukidashi OnFukidashiClick");
				Assert.Equal("よし、カロリーが増えたな！", Game.Text(Bubble));
			}
			if (state == "BuyCustomers")
			{
				// With 0 kcal the buy fails; the customer dialog still closes, and the tutorial
				// stays on BuyCustomers.
				World.Run("send Room(Clone) OnAddClick", "send PeopleDialog(Clone) OnBuyClick", "frames 1");
				Assert.Null(EngineHost.Find("PeopleDialog(Clone)"));
				Assert.Equal(0, Game.Get<Peoples>().GetPeople("gyaru").count);
				Assert.Equal("BuyCustomers", Game.State("Tutorial"));
			}
		}
	}

	[Fact] // reboot popup: none in the tutorial; review on every 5th eligible resume (counter kept), ads between; Remind asks again, Never stops
	public void PopupOnResumeCounter()
	{
		// A fresh save is in the tutorial, so a resume shows neither an ad nor the review popup.
		Game.Start();
		var s = World.Run("wait 0.5", "pause", "resume", "frames 2");
		Assert.DoesNotContain("show interstitial", s);
		Assert.DoesNotContain("AndroidRateUsPopUp", s);
		// With one obasan the session is eligible, and the launch itself shows the review popup.
		Assert.Contains("AndroidRateUsPopUp: ", Game.Home("\"peoples\":{\"obasan\":{\"id\":\"obasan\",\"count\":1}}"));
		// REMIND opens no store link and leaves reviewedOnVersion1 False, so the popup will ask
		// again.
		s = World.Run("send AndroidRateUsPopUp OnRatePopUpCallBack REMIND");
		Assert.DoesNotContain("OpenURL", s);
		Assert.Equal("False", PlayerPrefs.GetString("reviewedOnVersion1", "False"));
		// Each pause and resume is one more eligible resume. The popup falls on every fifth,
		// counting the launch as the first (1, 6, 11), with ads on the rest.
		string Resume() { return World.Run("pause", "resume", "frames 3"); }
		for (int i = 1; i <= 4; i++) Assert.Contains("show interstitial", Resume());
		Assert.Contains("AndroidRateUsPopUp: ", s = Resume());
		Assert.DoesNotContain("show interstitial", s);
		// DECLINED also opens no link but records the version as reviewed, so at 11 neither popup
		// nor ad appears.
		Assert.DoesNotContain("OpenURL", World.Run("send AndroidRateUsPopUp OnRatePopUpCallBack DECLINED"));
		Assert.Equal("True", PlayerPrefs.GetString("reviewedOnVersion1"));
		for (int i = 1; i <= 4; i++) Assert.Contains("show interstitial", Resume());
		s = Resume();
		Assert.DoesNotContain("AndroidRateUsPopUp", s);
		Assert.DoesNotContain("show interstitial", s);
		// Eleven is the launch plus ten resumes; the counter keeps going after the review is
		// settled.
		Assert.Equal(11, PlayerPrefs.GetInt("reviewRequestCounter"));
	}

	[Fact] // speech after a burst, on the scene's plate stacks: under 30 plates nothing; 100, 200, 300 pick from serifus2..4; max plates kept
	public void SpeechThresholds()
	{
		Game.Home();
		var hero = Game.Find<Hero>("Hero");
		// 29 plates is below the 30 threshold, so no bubble appears; each other run's line must be
		// one of its file's lines.
		foreach (var (plates, file) in new[] { (29, ""), (100, "serifus2"), (200, "serifus3"), (300, "serifus4") })
		{
			// Plates are spread 50 to a stack by i / 50, so 300 plates need six stacks.
			for (int i = 0; i < plates; i++) hero.plateStacks[i / 50].AddPlate();
			World.Run("frames 1", "send Fukidashi OnFukidashiClick");
			if (file == "") Assert.Null(EngineHost.Find("Fukidashi"));
			else Assert.Contains(Game.Text(Bubble), Resources.Load<TextAsset>(file).text.Split('\n'));
			// The maximum equals each run's own count (100, not 129), so the stacks are emptied
			// between runs.
			Assert.Equal(plates, Game.Get<StatsData>().maxPlateCount);
			World.Run("send Fukidashi OnCloseClick");
		}
		// One more plate afterwards leaves the maximum at 300.
		hero.plateStacks[0].AddPlate();
		World.Run("frames 1");
		Assert.Equal(300, Game.Get<StatsData>().maxPlateCount);
	}

	[Fact] // share: Twitter text cut to 140 characters with an ellipsis, others whole; boost x5 counts down, a new share restarts it, then it ends
	public void ShareBoost()
	{
		Game.Home("\"peoples\":{\"gyaru\":{\"id\":\"gyaru\",\"count\":3}}");
		// 200 characters is long enough that the Twitter text must be cut.
		var text = new string('あ', 200);
		Game.Find<Hero>("Hero").ShowSerifu(text, true);
		var s = World.Run("frames 1", "send Fukidashi OnTwitterClick");
		// The post is 140 characters: the first 104 of the line, an ellipsis, then the hashtag and
		// the link, which stay intact.
		var post = s.Split('\n').Single(l => l.Contains("AndroidTwitterManager: posted")).Split("with image: ")[1];
		Assert.Equal(140, post.Length);
		Assert.StartsWith(text.Substring(0, 104) + "… #", post);
		Assert.EndsWith(" http://app.example/lg/dpj", post);
		// Facebook receives the whole line.
		Assert.Contains("SPFacebook: posted image: " + text + " #", World.Run("send Fukidashi OnFacebookClick"));
		// Sharing starts a ×5 boost of automatic income for 60 s; ten seconds later, 50 remain.
		Assert.Contains("自動生産カロリー5倍 (あと50秒)", World.Run("wait 10", "screen"));
		// A second share restarts the countdown at 60 instead of adding time.
		World.Run("send Fukidashi OnLineClick");
		Assert.Contains("SubHeader/Label: 自動生産カロリー5倍 (あと60秒)", World.Run("screen"));
		Application.targetFrameRate = 2;
		World.Run("wait 60");
		Application.targetFrameRate = 60;
		// Once the 60 s run out, the header goes and the multiplier is back to 1. The next payout
		// is 3 kcal, the three gyaru's 1 each, unboosted.
		Assert.Null(EngineHost.Find("SubHeader"));
		Assert.Equal(1, Game.Get<IncomeBooster>().multiplier);
		Assert.Equal(3, Game.Payout());
	}

	[Fact] // debug window: requirement, unaffordable and owned captions disabled; buy an upgrade at its cost; reset clears kcal only
	public void DebugWindowButtons()
	{
		// 5 kcal leaves the first customer's 11 out of reach.
		Game.Home("\"kcal\":\"5\"");
		// Disabled buttons show their reason: missing kcal, a meal count or an upgrade. A disabled
		// caption cannot be clicked.
		var s = World.Run("gui 人々", "gui");
		Assert.Contains("Button (disabled): 購入には11 kcal必要です", s);
		Assert.Contains("Button (disabled): 食事100回", s);
		Assert.Contains("Button (disabled): 意識の目覚め入手", s);
		Assert.Contains("no GUI control", World.Run("gui 購入には11 kcal必要です"));
		// hero_1 is owned from the start; hero_2 costs 500.
		s = World.Run("gui 強化", "gui");
		Assert.Contains("Button (disabled): 購入済み", s);
		Assert.Contains("Button (disabled): 購入には500 kcal必要です", s);
		// +1000 gives 1005; buying hero_2 at 500 leaves 505.
		World.Run("gui ホーム", "gui +1000", "gui 強化", "gui 買う (-500 kcal)");
		Assert.True(Game.Get<Upgrades>().GetUpgrade("hero_2").owned);
		Assert.Equal(505, Game.Kcal);
		// Reset zeroes kcal but keeps total at 1000, only the debug gain; the 5 from the save was
		// never counted into it.
		World.Run("gui ホーム", "gui リセット");
		Assert.Equal(0, Game.Kcal);
		Assert.Equal("1000", Game.Get<KcalData>().totalKcal.ToString());
	}
}
