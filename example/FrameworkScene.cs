using System;
using System.Reflection;
using LightGameFramework;
using LightGameFramework.IMobileAds;
using UnityEngine;

/// <summary>The light game framework's scene: its controllers, views as prefabs, services and ads, and the scene "Game" holding the example's game.</summary>
public static class FrameworkScene
{
	public static void Build()
	{
		var splash = EngineHost.NewPrefab("Splash");
		Add<SplashScreenViewController>(splash, "delay", 5f);
		Label(splash.transform, "Logo", "Splash");

		var atlas = Add<UIAtlas>(EngineHost.NewPrefab("MenuAtlas"));
		foreach (var language in new[] { "en", "ja" })
			EngineHost.AddResource("Atlases/" + language, Add<UIAtlas>(EngineHost.NewPrefab("MenuAtlas_" + language)).gameObject);

		var menu = EngineHost.NewPrefab("MainMenu");
		Label(menu.transform, "Title", "Tap Game");
		Add<LightGameStartGameButton>(Label(menu.transform, "StartButton", "Start").gameObject);
		var hatLocked = Label(EngineHost.prefabRoot.transform, "HatLocked", "Hat: score 10 to unlock").gameObject;
		var hatUnlocked = Label(EngineHost.prefabRoot.transform, "HatUnlocked", "Hat").gameObject;
		Add<LightGameUnlockableButton>(Child(menu.transform, "HatButton"), "lockedButton", hatLocked, "unlockedButton", hatUnlocked, "itemCode", "hat");

		var result = EngineHost.NewPrefab("ResultScreen");
		Add<ResultViewController>(result, "scoreLabel", Label(result.transform, "Score", ""));
		Add<LightGameReviewReminder>(result);
		Add<LightGameStartGameButton>(Label(result.transform, "RetryButton", "Play again").gameObject);
		Share<TwitterButton>(result.transform, "Twitter");
		Share<FacebookButton>(result.transform, "Facebook");
		Share<LineButton>(result.transform, "Line");

		var curtain = Inactive("ColorCurtain", null);
		Add<UIWidget>(curtain, "mColor", Color.black);
		var fade = Add<LightGameColorCurtain>(curtain, "fadeTime", 0.5f);
		curtain.SetActive(true);

		var ui = Inactive("UI", null);
		Add<LightGameUIController>(ui, "splash", splash, "mainMenu", menu, "resultScreen", result, "colorCurtain", fade);
		ui.SetActive(true);

		var controller = Inactive("LightGameController", null);
		Add<LightGameController>(controller, "gameSceneName", "Game");
		controller.SetActive(true);

		var services = Inactive("Services", null);
		var notification = typeof(LightGameNotificationScheduler).GetNestedType("Notification", BindingFlags.NonPublic);
		var reminders = Array.CreateInstance(notification, 1);
		reminders.SetValue(Activator.CreateInstance(notification, 24 * 3600, "Notification.Comeback", true, true), 0);
		Add<LightGameNotificationScheduler>(services, "sendNotificationsInDebugBuilds", true, "simpleNotifications", reminders);
		Add<LightGameRankingDataManager>(services);
		Add<LightGameLocalizationController>(services);
		Add<LightGameUnlockableItemController>(services);
		Add<SocialServices>(services);
		services.SetActive(true);

		var localizer = Inactive("AtlasLocalizer", null);
		Add<AtlasLocalizer>(localizer, "atlasLocalizationKey", "AtlasLocalizer.Atlas", "atlasBasePath", "Atlases", "baseAtlas", atlas);
		localizer.SetActive(true);

		var ads = Inactive("IMobileAdsObserver", null);
		Add<IMobileAdsObserver>(ads);
		Add<IMobileAdsBannerAd>(Child(ads.transform, "Banner"));
		Add<IMobileAdsIconAd>(Child(ads.transform, "Icons"), "autoShow", false);
		Add<IMobileAdsWallAd>(Child(ads.transform, "Wall"));
		ads.SetActive(true);

		EngineHost.RegisterScene("Game", () =>
		{
			var game = Inactive("Game", null);
			var hud = Child(game.transform, "HUD");
			Add<LightGamePauseButton>(Label(hud.transform, "PauseButton", "Pause").gameObject);
			Add<ExampleTapGame>(game, "hud", hud, "scoreLabel", Label(hud.transform, "Score", ""));
			hud.SetActive(false);
			game.SetActive(true);
		});
	}

	static GameObject Inactive(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Child(Transform parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static UILabel Label(Transform parent, string name, string text)
	{
		return Add<UILabel>(Child(parent, name), "mText", text);
	}

	static void Share<T>(Transform parent, string sns) where T : SNSButton
	{
		var button = Label(parent, sns + "Button", sns).gameObject;
		Add<T>(button, "message", "I played Tap Game!");
		Add<SocialServiceReporter>(button, "snsKey", sns);
	}

	/// <summary>Adds T and sets its serialized fields from name, value pairs, as an inspector would.</summary>
	static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		var c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) ComponentScene.Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}
}

/// <summary>The example's game for the framework: tap the Game object as often as you can for a few seconds.</summary>
public class ExampleTapGame : LightGameGameplayController
{
	[SerializeField] GameObject hud;
	[SerializeField] UILabel scoreLabel;
	[SerializeField] float roundSeconds = 5f;
	int score;
	float left;
	bool playing;

	void Awake()
	{
		LeaderboardsAndAchievements.Authenticate(ok => Debug.Log("Signed in: " + ok));
	}

	public override void StartNewGame()
	{
		score = 0;
		left = roundSeconds;
		playing = true;
		hud.SetActive(true);
	}

	public override void QuitGame()
	{
		playing = false;
		hud.SetActive(false);
		UnpauseGame();
		LightGameUIController.SharedInstance.ShowMainMenu();
	}

	void OnClick()
	{
		if (playing && Time.timeScale > 0) score++;
	}

	void Update()
	{
		if (!playing) return;
		left -= Time.deltaTime;
		scoreLabel.text = string.Format("{0} taps, {1:0.0} s", score, Mathf.Max(left, 0));
		if (left > 0) return;
		playing = false;
		hud.SetActive(false);
		var ranking = FindObjectOfType<LightGameRankingDataManager>();
		Debug.Log(ranking.IsNewRecord(score) ? "New record!" : "No record");
		ranking.SubmitScore(score);
		if (score >= 10) LightGameUnlockableItemController.SharedInstance.UnlockItem("hat");
		LeaderboardsAndAchievements.UnlockAchievement("first_game", ok => Debug.Log("Achievement first_game: " + ok));
		LeaderboardsAndAchievements.ReportScore(score, "taps", ok => Debug.Log("Score reported: " + ok));
		OnGameOver(score, "{0} taps");
	}
}
