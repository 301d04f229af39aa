using System.Linq;
using Miveno.GoogleAds;
using UnityEngine;
using UnityUtility;

/// <summary>The main game scene, as the engine would load it: the game's components with the fields an inspector sets.</summary>
public static class GameScene
{
	static AudioClip blank;
	static GameObject productionText;

	public static void Build()
	{
		blank = AudioClip.Create("blank", 4410, 1, 44100, false);
		productionText = Prefab("ProductionText");
		Label(productionText, "Label");
		var peopleAtlas = Prefab("PeopleAtlas").AddComponent<UIAtlas>();
		var upgradeAtlas = Prefab("UpgradeAtlas").AddComponent<UIAtlas>();

		// Services
		var main = Root("MainServices", "MainServices");
		var services = main.AddComponent<Services>();
		main.AddComponent<AddToServices>().services = services;
		var json = main.AddComponent<JSONFile>();
		json.fileName = "save.json";
		main.AddComponent<KcalData>()._json = json;
		main.AddComponent<StatsData>()._json = json;
		main.AddComponent<PeoplesData>()._json = json;
		main.AddComponent<UpgradesData>()._json = json;
		main.AddComponent<TutorialData>()._json = json;
		var upgrades = main.AddComponent<Upgrades>();
		upgrades.json = Resources.Load<TextAsset>("upgrades");
		upgrades.services = services;
		var peoples = main.AddComponent<Peoples>();
		peoples.json = Resources.Load<TextAsset>("peoples");
		peoples.services = services;
		main.AddComponent<Income>().services = services;
		main.AddComponent<IncomeBooster>();
		main.AddComponent<Eater>().services = services;
		main.AddComponent<EatingProductionBooster>();
		main.AddComponent<ProductionTextGenerator>().prefab = productionText;
		main.AddComponent<DailySerifuDownloader>();
		var fetchRow = Child(main, "FetchRowFromVersionTable");
		fetchRow.SetActive(false);
		fetchRow.AddComponent<FetchRowFromVersionTable>();
		main.AddComponent<DebuClickerRemoteController>().fetchRow = fetchRow.GetComponent<FetchRowFromVersionTable>();
		main.AddComponent<BGSimulator>().services = services;
		main.AddComponent<Autosave>().services = services; // after BGSimulator: saves the logout time it stamps on quit
		main.AddComponent<FirstLoginRecorder>().services = services;

		// UI root, camera, tagged helpers
		var ui = Root("UIRoot");
		ui.AddComponent<UIRoot>();
		ui.transform.localScale = Vector3.one * (2f / 1136);
		var camera = Child(ui, "Camera", "MainCamera").AddComponent<Camera>();
		camera.orthographicSize = 1;
		Child(ui, "Overlay", "Overlay").AddComponent<UIPanel>().enabled = false;
		var story = Child(ui, "Story");
		var storyLabel = Label(story, "StoryLabel");
		story.SetActive(false);
		var dialogPanel = Child(ui, "DialogPanel", "DialogPanel");
		dialogPanel.AddComponent<UIPanel>();
		dialogPanel.SetActive(false);
		var blocker = Child(ui, "TouchBlockerBehindDialog", "TouchBlockerBehindDialog");
		blocker.AddComponent<Collider>().enabled = false;
		blocker.AddComponent<CloseDialogOnClick>();
		var arrow = Child(ui, "TutorialArrow");
		arrow.AddComponent<TutorialArrow>().sprite = Sprite(arrow, "Arrow", "arrow");
		arrow.GetComponent<TutorialArrow>().sprite.enabled = false;
		arrow.AddComponent<AddToServices>().services = services;
		var reboot = Child(ui, "ShowPopupOnReboot", "ShowPopupOnReboot");
		var review = reboot.AddComponent<ReviewRequestWithReward>();
		review.messages = Resources.Load<TextAsset>("ReviewRequestMessages");
		reboot.AddComponent<GoogleAdsInterstitialAdCacher>();
		var interstitial = reboot.AddComponent<GoogleAdsInterstitialAd>();
		interstitial.enabled = false;
		var popup = reboot.AddComponent<ShowPopupOnReboot>();
		popup.reviewRequest = review;
		popup.insterstitialAd = interstitial;
		var bgm = Child(ui, "Bgm", "Bgm").AddComponent<AudioSource>();
		bgm.clip = blank;
		bgm.loop = true;
		Silhouette(ui, "PeopleSilhouetteAtlas", peopleAtlas);
		Silhouette(ui, "UpgradeSilhouetteAtlas", upgradeAtlas);
		var viewport = Child(ui, "RoomsCamera");
		viewport.AddComponent<Camera>().cullingMask = 1 << 8;
		var vp = viewport.AddComponent<UIViewport>();
		vp.sourceCamera = camera;
		vp.topLeft = Child(ui, "ViewTopLeft", null, new Vector3(-320, 400, 0)).transform;
		vp.bottomRight = Child(ui, "ViewBottomRight", null, new Vector3(320, -500, 0)).transform;

		// Screens
		var screensGo = Child(ui, "Screens");
		var screens = screensGo.AddComponent<StateManager>();
		screens.initialState = "Loading";
		var loading = Child(screensGo, "Loading").AddComponent<LoadingScreen>();
		loading.prefab = LoadingPrefab();
		loading.screens = screens;
		Child(screensGo, "StartTutorial").AddComponent<StartTutorial>();
		var header = HeaderPrefab();
		AddScreen(screensGo, "Home", HomePrefab(), false);
		AddScreen(screensGo, "Upgrades", UpgradesPrefab(header, upgradeAtlas), true);
		AddScreen(screensGo, "Stats", StatsPrefab(header), true);

		// Tutorial
		var tutorialGo = Child(ui, "Tutorial", "Tutorial");
		var tutorial = tutorialGo.AddComponent<StateManager>();
		var storyState = Child(tutorialGo, "Story").AddComponent<TutorialStoryState>();
		storyState.tutorial = tutorial;
		storyState.story = story;
		storyState.storyLabel = storyLabel;
		storyState.views = screens;
		var tapHero = Child(tutorialGo, "TapHero").AddComponent<TutorialTapHeroState>();
		tapHero.tutorial = tutorial;
		tapHero.views = screens;
		var buyCustomers = Child(tutorialGo, "BuyCustomers").AddComponent<TutorialBuyCustomersState>();
		buyCustomers.tutorial = tutorial;
		buyCustomers.views = screens;
		Child(tutorialGo, "Complete").AddComponent<TutorialComplete>().views = screens;

		// Home ad icon (outside the screens: it watches them)
		var adIcon = Child(ui, "HomeAdIcon").AddComponent<HomeAdIconController>();
		adIcon.icon = Child(adIcon.gameObject, "NendAdIcon").AddComponent<NendAdIcon>();
		adIcon.dummy = Sprite(adIcon.gameObject, "Dummy", "ad_icon_dummy").gameObject;
		adIcon.screens = screens;

		// Start-up settings, debug window, analytics, editor-only guide
		var startup = Root("Startup");
		startup.AddComponent<SetFPS>();
		ComponentScene.Set(startup.AddComponent<FrameRateController>(), "frameRate", 60);
		startup.AddComponent<SetGameObjectsActive>().targets = new[] { dialogPanel };
		var debug = Root("Debug");
		var window = Child(debug, "DebugWindow");
		window.SetActive(false);
		window.AddComponent<GUIControls.Window>();
		window.AddComponent<DebuClickerGUIWindow>().services = services;
		debug.AddComponent<DebuClickerGUIWindowToggle>().window = window.GetComponent<GUIControls.Window>();
		startup.AddComponent<SetGameObjectActive>().target = window;
		Child(debug, "FPSCounter").AddComponent<FPSCounter>();
		var ga = Root("GA");
		ga.AddComponent<GA>();
		var guide = Root("EditorGuide");
		guide.AddComponent<DeactivateExceptInEditor>();
		Label(guide, "Label", "safe area");

		main.SetActive(true);
		foreach (var level in upgrades.all.SelectMany(u => u.abilities).OfType<AbilityHeroLevel>())
			EngineHost.AddResource(string.Format("Hero Atlases/hero{0}/hero{0}", level.level), Prefab("hero" + level.level).AddComponent<UIAtlas>());
		foreach (var root in new[] { startup, ui, debug, ga, guide }) root.SetActive(true);
	}

	// Prefabs of the screens

	static GameObject HomePrefab()
	{
		var home = Prefab("Home");
		BuildHeader(Child(home, "Header"));
		var sub = home.AddComponent<SubHeader>();
		sub.root = Child(home, "SubHeader");
		sub.label = Label(sub.root, "Label");
		sub.root.SetActive(false);

		var scrollGo = Child(home, "ScrollView");
		var scroll = scrollGo.AddComponent<UIScrollView>();
		scrollGo.AddComponent<UIPanel>();
		var list = Child(scrollGo, "RoomList", "RoomListUI").AddComponent<RoomListUI>();
		list.backdrop = Sprite(list.gameObject, "Backdrop", "room_list_bg");
		list.roomsParent = Child(list.gameObject, "Rooms").transform;
		list.roomPrefab = RoomPrefab();
		list.baseY = -600;
		list.headerPrefab = RoomHeaderPrefab();
		list.backdropBaseHeight = 1200;
		var headers = Child(home, "RoomHeaders").AddComponent<ScrollableHeaders>();
		headers.scrollView = scroll;
		headers.headerHeight = 40;
		list.headers = headers;

		var foods = Child(home, "RainingFoods").AddComponent<RainingFoods>();
		foods.foodPrefab = Sprite(Prefab("Food"), null, "onigiri").gameObject.AddComponent<RainingFood>();
		foods.startY = 700;
		foods.endY = -700;

		var stage = Child(home, "Stage");
		stage.AddComponent<FollowScrollView>().scrollView = scroll;
		var sunshine = Sprite(stage, "Sunshine", "sunshine");
		var plate = Sprite(Prefab("Plate"), null, "plate_1");
		plate.gameObject.AddComponent<RandomPlate>().sprite = plate;
		plate.gameObject.AddComponent<PlateAnimator>();
		var stacks = Enumerable.Range(1, 7).Select(i =>
		{
			var s = Child(stage, "Plates" + i, null, new Vector3(-400 + 100 * i, -200, 0)).AddComponent<PlateStack>();
			s.platePrefab = plate.gameObject;
			s.baseDepth = 10 * i;
			return s;
		}).ToArray();

		var heroGo = Child(stage, "Hero", "Hero");
		heroGo.AddComponent<Collider>();
		var hero = heroGo.AddComponent<Hero>();
		var heroSprite = Sprite(heroGo, "Sprite", "hero1_idle1");
		var animator = heroSprite.gameObject.AddComponent<SpriteAnimator>();
		Child(heroGo, "HeroTutorialArrowLocator", "HeroTutorialArrowLocator", new Vector3(0, 150, 0));
		var poses = Child(heroGo, "Ishiki");
		var ishiki = poses.AddComponent<StateManager>();
		ishiki.initialState = "Idle";
		var idle = Child(poses, "Idle").AddComponent<IshikiIdleState>();
		idle.animator = animator;
		idle.hero = hero;
		var eat = Child(poses, "Eat").AddComponent<IshikiEatState>();
		eat.animator = animator;
		eat.hero = hero;
		var kime = Child(poses, "Kime").AddComponent<IshikiKimeState>();
		kime.animator = animator;
		kime.hero = hero;
		kime.sunshine = sunshine;

		var bubble = Child(stage, "Fukidashi", null, new Vector3(0, 300, 0));
		var fukidashi = bubble.AddComponent<Fukidashi>();
		fukidashi.popup = bubble.AddComponent<PopupTween>();
		fukidashi.popup.playOnStart = false;
		fukidashi.label = Label(bubble, "Label");
		fukidashi.closeButton = Sprite(bubble, "CloseButton", "close");
		fukidashi.snsUI = Sprite(bubble, "SNS", "");
		foreach (var b in new[] { "TwitterButton", "FacebookButton", "LineButton" }) Sprite(fukidashi.snsUI.gameObject, b, b.ToLower());
		fukidashi.banner = new Texture2D(1200, 630) { name = "banner" };

		hero.eatSound = hero.plateSound = hero.serifuSound = blank;
		hero.productionTextPrefab = productionText;
		hero.platePrefab = plate.gameObject;
		hero.animator = animator;
		hero.fukidashi = fukidashi;
		hero.states = ishiki;
		hero.plateStacks = stacks;
		hero.scrollView = scroll;
		hero.rainingFoods = foods;
		hero.serifus1 = Resources.Load<TextAsset>("serifus1");
		hero.serifus2 = Resources.Load<TextAsset>("serifus2");
		hero.serifus3 = Resources.Load<TextAsset>("serifus3");
		hero.serifus4 = Resources.Load<TextAsset>("serifus4");

		var lunchboxGo = Sprite(home, "Lunchbox", "lunchbox").gameObject;
		var lunchbox = lunchboxGo.AddComponent<Lunchbox>();
		lunchbox.bombSound = blank;
		lunchbox.lunchboxDialog = LunchboxDialogPrefab();
		lunchbox.hero = hero;
		lunchboxGo.AddComponent<LunchboxAnimator>();
		Label(lunchboxGo, "Label", "お弁当");
		Child(home, "LunchboxScheduler").AddComponent<LunchboxScheduler>().lunchbox = lunchboxGo;

		var bowl = Sprite(home, "Donburi", "donburi").gameObject;
		var gauge = Sprite(bowl, "Gauge", "gauge").gameObject.AddComponent<TweenAlpha>();
		gauge.to = 0;
		gauge.duration = 0.5f;
		gauge.enabled = false;
		var donburi = bowl.AddComponent<Donburi>();
		donburi.circlePrefab = Sprite(Prefab("Circle"), null, "circle").gameObject;
		donburi.tweens = new UITweener[] { gauge };
		donburi.shaking = bowl.AddComponent<DonburiShaking>();
		donburi.heartbeat = bowl.AddComponent<DonburiHeartbeat>();
		donburi.heartbeat.enabled = false;
		donburi.rainingFoods = foods;

		Sprite(home, "OtherAppsButton", "other_apps").gameObject.AddComponent<OtherAppsButton>();
		var campaign = Label(home, "Campaign", "期間限定キャンペーン中！").gameObject.AddComponent<DisableBeforeDate>();
		ComponentScene.Set(campaign, "enableYear", 2015);
		ComponentScene.Set(campaign, "enableMonth", 4);
		ComponentScene.Set(campaign, "enableDay", 1);
		return home;
	}

	static GameObject UpgradesPrefab(GameObject header, UIAtlas atlas)
	{
		var screen = Prefab("Upgrades");
		ComponentScene.Set(Child(screen, "HeaderSlot").AddComponent<NestedPrefab>(), "prefab", header);
		var tile = UpgradeUIPrefab(atlas);
		var heroLevels = Child(screen, "HeroLevels", null, new Vector3(0, 300, 0)).AddComponent<UpgradeListUI>();
		heroLevels.upgradeUIPrefab = tile;
		heroLevels.upgradesType = UpgradeListUI.UpgradesType.HeroLevels;
		Child(screen, "Others").AddComponent<UpgradeListUI>().upgradeUIPrefab = tile;
		return screen;
	}

	static GameObject StatsPrefab(GameObject header)
	{
		var screen = Prefab("Stats");
		ComponentScene.Set(Child(screen, "HeaderSlot").AddComponent<NestedPrefab>(), "prefab", header);
		var stats = screen.AddComponent<StatsUI>();
		stats.totalKcal = StatsItem(screen, "TotalKcal", "総生産カロリー");
		stats.highestKcal = StatsItem(screen, "HighestKcal", "最高到達カロリー");
		stats.elapsedDays = StatsItem(screen, "ElapsedDays", "プレイ日数");
		stats.eatingCount = StatsItem(screen, "EatingCount", "食事回数");
		stats.maxPlateCount = StatsItem(screen, "MaxPlateCount", "最高皿数");
		return screen;
	}

	static GameObject LoadingPrefab()
	{
		var screen = Prefab("Loading");
		var writer = Label(screen, "Message").gameObject.AddComponent<TypeWriter>();
		writer.label = writer.GetComponent<UILabel>();
		writer.fullText = "読み込み中……";
		var tips = Label(screen, "Tips").gameObject.AddComponent<RandomTips>();
		tips.label = tips.GetComponent<UILabel>();
		return screen;
	}

	static GameObject HeaderPrefab()
	{
		var header = Prefab("Header");
		BuildHeader(header);
		return header;
	}

	static void BuildHeader(GameObject go)
	{
		var header = go.AddComponent<Header>();
		header.kcalLabel = Label(header.gameObject, "Kcal");
		header.kpsLabel = Label(header.gameObject, "Kps");
	}

	// Prefabs of rooms, dialogs, tiles and effects

	static RoomUI RoomPrefab()
	{
		var room = Prefab("Room").AddComponent<RoomUI>();
		room.backdrop = Sprite(room.gameObject, "Backdrop", "closed");
		room.backdrop.width = 750;
		room.backdrop.height = 300;
		room.backTable = Sprite(room.gameObject, "BackTable", "");
		room.frontTable = Sprite(room.gameObject, "FrontTable", "");
		room.addButton = Sprite(room.gameObject, "AddButton", "add").gameObject;
		room.frontDebuPrefab = DebuPrefab("FrontDebu");
		room.backDebuPrefab = DebuPrefab("BackDebu");
		room.frontFoodPrefab = room.backFoodPrefab = Sprite(Prefab("TableFood"), null, "").gameObject;
		room.peopleDialogPrefab = PeopleDialogPrefab();
		return room;
	}

	static GameObject DebuPrefab(string name)
	{
		var debu = Prefab(name);
		Sprite(debu, null, "");
		debu.AddComponent<DebuAnimator>().animator = debu.AddComponent<SpriteAnimator>();
		return debu;
	}

	static RoomHeader RoomHeaderPrefab()
	{
		var header = Prefab("RoomHeader").AddComponent<RoomHeader>();
		header.nameLabel = Label(header.gameObject, "Name");
		header.kpsLabel = Label(header.gameObject, "Kps");
		return header;
	}

	static GameObject PeopleDialogPrefab()
	{
		var go = Dialog("PeopleDialog");
		var dialog = go.AddComponent<PeopleDialog>();
		dialog.buySound = dialog.errorSound = blank;
		dialog.thumbnail = Sprite(go, "Thumbnail", "");
		dialog.title = Label(go, "Title");
		dialog.description = Label(go, "Description");
		dialog.count = Label(go, "Count");
		dialog.cost = Label(go, "Cost");
		dialog.buyButton = States(go, "BuyButton", null, "Locked", "Unlocked");
		return go;
	}

	static UpgradeUI UpgradeUIPrefab(UIAtlas atlas)
	{
		var go = Prefab("UpgradeUI");
		go.AddComponent<StateManager>();
		var tile = go.AddComponent<UpgradeUI>();
		tile.atlas = atlas;
		Sprite(Child(go, "Hidden"), "Icon", "hidden");
		var dialog = UpgradeDialogPrefab(atlas);
		var states = new[] { "Locked", "Unlocked", "Owned" };
		tile.buttons = states.Select(s =>
		{
			var button = Sprite(Child(go, s), "Button", "frame").gameObject;
			button.AddComponent<ShowDialogOnClick>().dialogPrefab = dialog;
			return button;
		}).ToArray();
		tile.icons = tile.buttons.Select(b => Sprite(b, "Icon", "")).ToArray();
		return tile;
	}

	static GameObject UpgradeDialogPrefab(UIAtlas atlas)
	{
		var go = Dialog("UpgradeDialog");
		var dialog = go.AddComponent<UpgradeDialog>();
		dialog.buySound = dialog.errorSound = blank;
		dialog.icon = Sprite(go, "Icon", "");
		dialog.icon.atlas = atlas;
		dialog.title = Label(go, "Title");
		dialog.description = Label(go, "Description");
		dialog.cost = Label(go, "Cost");
		dialog.buy = States(go, "Buy", null, "Locked", "Unlocked", "Owned");
		return go;
	}

	static GameObject LunchboxDialogPrefab()
	{
		var go = Dialog("LunchboxDialog");
		var dialog = go.AddComponent<LunchboxDialog>();
		dialog.closeButton = Sprite(go, "CloseButton", "close").gameObject;
		dialog.bonusUIs = States(go, "Bonus", null, "KcalBonus", "MultiplierBonus");
		Label(dialog.bonusUIs.transform.Find("KcalBonus").gameObject, "Kcal");
		Label(dialog.bonusUIs.transform.Find("MultiplierBonus").gameObject, "Text");
		dialog.buttons = States(go, "Buttons", "Unwatched", "Unwatched", "Watching", "Watched");
		Label(dialog.buttons.transform.Find("Unwatched").gameObject, "WatchButton", "動画を見て受け取る");
		Label(dialog.buttons.transform.Find("Watching").gameObject, "Label", "再生中……");
		Label(dialog.buttons.transform.Find("Watched").gameObject, "ReceiveButton", "受け取る");
		return go;
	}

	// Shapes used above

	static GameObject Dialog(string name)
	{
		var go = Prefab(name, "Dialog");
		go.AddComponent<PopupTween>();
		go.AddComponent<CloseButtonSelector>().states = States(go, "CloseButtons", null, "RightTop", "Bottom");
		foreach (Transform state in go.GetComponent<CloseButtonSelector>().states.transform) Sprite(state.gameObject, "CloseButton", "close");
		return go;
	}

	static void AddScreen(GameObject screens, string name, GameObject prefab, bool overlay)
	{
		var state = Child(screens, name).AddComponent<ScreenState>();
		state.prefab = prefab;
		state.showOverlay = overlay;
	}

	static void Silhouette(GameObject parent, string tag, UIAtlas source)
	{
		var atlas = Child(parent, tag, tag).AddComponent<ReskinnedAtlas>();
		atlas.sourceAtlas = source;
		atlas.shader = Shader.Find("Unlit/Transparent Colored Gray");
	}

	static StatsUIItem StatsItem(GameObject parent, string name, string caption)
	{
		var item = Child(parent, name).AddComponent<StatsUIItem>();
		item.nameLabel = Label(item.gameObject, "Name", caption);
		item.valueLabel = Label(item.gameObject, "Value");
		return item;
	}

	/// <summary>A StateManager child with one child GameObject a state.</summary>
	static StateManager States(GameObject parent, string name, string initial, params string[] states)
	{
		var go = Child(parent, name);
		foreach (var s in states) Child(go, s);
		var manager = go.AddComponent<StateManager>();
		manager.initialState = initial ?? "";
		return manager;
	}

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		var label = Child(parent, name).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>A sprite on a new child, or on parent itself when name is null.</summary>
	static UISprite Sprite(GameObject parent, string name, string spriteName)
	{
		var sprite = (name == null ? parent : Child(parent, name)).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	static GameObject Prefab(string name, string tag = null)
	{
		var go = EngineHost.NewPrefab(name);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>A scene root, inactive until Build has set its fields.</summary>
	static GameObject Root(string name, string tag = null)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject Child(GameObject parent, string name, string tag = null, Vector3 position = default(Vector3))
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = position;
		if (tag != null) go.tag = tag;
		return go;
	}
}
