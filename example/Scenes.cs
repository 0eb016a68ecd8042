using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The game's two scenes, built in code from the game's own classes the way the Unity scenes wire
/// them (inspector fields, onClick listeners, button components). Art is blank. Each builder returns
/// the objects it made, for tests; nothing is kept in static state.
/// </summary>
public static class Scenes
{
	public const string PreloaderScene = "Preloader";
	public const string GameScene = "GameScene";

	public const string BundleId = "com.example.planeparking";
	public const string SpreadsheetId = "game";

	/// <summary>Cars in the garage: one past Garage.maxCars (25), so the last one is locked.</summary>
	public const int CarCount = 26;
	public const int PackCount = DataManager.globalMaxPacks;
	public const int LevelsPerPack = DataManager.levelsPerPack;
	public const int LevelCount = DataManager.globablTotalLevels;

	/// <summary>
	/// Registers the scenes in build order: 0 Preloader, 1 GameScene.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene(PreloaderScene, () => BuildPreloader());
		Host.RegisterScene(GameScene, () => BuildGameScene());
	}

	// ------------------------------------------------------------------------------------------
	// Preloader
	// ------------------------------------------------------------------------------------------

	public class PreloaderObjects
	{
		public DataManager dataManager;
		public LocalDataManager localDataManager;
		public SoundManager soundManager;
		public AudioController audioController;
		public TransitionManager transitionManager;
		public Transition transition;
		public UnScaledTime unScaledTime;
		public WebManager webManager;
		public AnalyticsManager analyticsManager;
		public StoreManager storeManager;
		public CrosspromotionManager crosspromotionManager;
		public SocialManager socialManager;
		public GlobalAdManager globalAdManager;
		public UnionAppAdapter adProvider;
		public Preloader1 preloader;
		public GameObject logo;
	}

	/// <summary>
	/// The persistent managers, one object each, and the logo that moves on to GameScene.
	/// Creation order is Start order: LocalDataManager starts (and makes its localData) before
	/// GlobalAdManager.CustomStart reads localData.
	/// </summary>
	public static PreloaderObjects BuildPreloader()
	{
		PreloaderObjects p = new PreloaderObjects();

		p.dataManager = Obj("DataManager").AddComponent<DataManager>();
		p.localDataManager = BuildLocalDataManager();

		GameObject sound = Obj("SoundManager");
		p.audioController = sound.AddComponent<AudioController>();
		p.soundManager = sound.AddComponent<SoundManager>();

		p.transitionManager = BuildTransitionManager(out p.transition);

		p.unScaledTime = Obj("UnScaledTime").AddComponent<UnScaledTime>();
		p.webManager = Obj("WebManager").AddComponent<WebManager>();
		p.webManager.cobrand = WebManager.Cobrands.none;

		p.analyticsManager = Obj("AnalyticsManager").AddComponent<AnalyticsManager>();
		p.storeManager = BuildStoreManager();

		p.crosspromotionManager = Obj("CrosspromotionManager").AddComponent<CrosspromotionManager>();
		p.crosspromotionManager.thumbSprites = new Sprite[] { BlankSprite("Thumb0"), BlankSprite("Thumb1"), BlankSprite("Thumb2"), BlankSprite("Thumb3") };

		p.socialManager = Obj("SocialManager").AddComponent<SocialManager>();

		// After LocalDataManager: CustomStart reads localData at Start.
		p.globalAdManager = BuildGlobalAdManager(out p.adProvider);

		// The splash: Preloader1 fades the logo in, then navigates to GameScene.
		GameObject canvas = UI("PreloaderCanvas", null);
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<CanvasScaler>();
		p.logo = UI("Logo", canvas, false);
		p.logo.AddComponent<CanvasGroup>();
		p.logo.AddComponent<Image>().sprite = BlankSprite("Logo");
		Label(p.logo, "LogoLabel", "EXAMPLE GAMES");
		p.preloader = canvas.AddComponent<Preloader1>();
		p.preloader.logo = p.logo;

		return p;
	}

	public static LocalDataManager BuildLocalDataManager()
	{
		LocalDataManager ldm = Obj("LocalDataManager").AddComponent<LocalDataManager>();
		ldm.companyName = "Example Games";
		ldm.appName = "Plane Parking";
		ldm.appNameTitle = "PLANE PARKING";
		ldm.bundleId = BundleId;
		ldm.bundleVersion = "1.0";
		ldm.bundleVersionCode = 1;
		ldm.shortAppName = "PlaneParking";
		ldm.shortBundleIdentifier = "planeparking";
		ldm.bundleCompanyName = "example";
		ldm.customSpreadsheetId = SpreadsheetId;
		ldm.customSpreadsheetPass = string.Empty;
		// A serialized list is an empty list in a Unity scene.
		ldm.localDataStrings = new List<string>();
		return ldm;
	}

	/// <summary>
	/// TransitionManager on a canvas, with its Transition (inactive until a scene change): background,
	/// title and the loading object whose Text is the "Loading" label.
	/// </summary>
	public static TransitionManager BuildTransitionManager(out Transition transition)
	{
		GameObject go = UI("TransitionManager", null);
		go.AddComponent<Canvas>();
		go.AddComponent<CanvasScaler>();
		TransitionManager manager = go.AddComponent<TransitionManager>();

		GameObject transitionObject = UI("Transition", go, false);
		transition = transitionObject.AddComponent<Transition>();
		transition.backGameObject = Picture(transitionObject, "TransitionBackground").gameObject;
		transition.backGameObject.AddComponent<CanvasGroup>();
		transition.titleGameObject = Label(transitionObject, "TransitionTitle", "PLANE PARKING", false).gameObject;
		transition.loadGameObject = Label(transitionObject, "LoadingLabel", "Loading", false).gameObject;
		manager.transition = transition;
		return manager;
	}

	/// <summary>
	/// StoreManager with its purchase failed template (kept inactive, like a prefab): the copy's
	/// cancel button calls that copy's PurchaseFailed.clickCancel.
	/// </summary>
	public static StoreManager BuildStoreManager()
	{
		GameObject go = Obj("StoreManager");
		StoreManager store = go.AddComponent<StoreManager>();

		GameObject failed = Panel("PurchaseFailedPanel", go, false);
		PurchaseFailed purchaseFailed = failed.AddComponent<PurchaseFailed>();
		Picture(failed, "PurchaseFailedBackground");
		Label(failed, "PurchaseFailedLabel", "PURCHASE FAILED");
		Button cancel = Btn(failed, "PurchaseCancelButton", "OK");
		PersistentClick click = cancel.gameObject.AddComponent<PersistentClick>();
		click.target = purchaseFailed;
		click.methodName = "clickCancel";
		store.purchaseFailedPanel = failed;
		return store;
	}

	/// <summary>
	/// GlobalAdManager with its black screen and one provider object carrying UnionAppAdapter (kept
	/// under the manager so that it lives as long as the manager).
	/// </summary>
	public static GlobalAdManager BuildGlobalAdManager(out UnionAppAdapter adapter)
	{
		GameObject go = UI("GlobalAdManager", null);
		go.AddComponent<Canvas>();
		GlobalAdManager ads = go.AddComponent<GlobalAdManager>();
		GameObject black = Picture(go, "AdBlackScreen").gameObject;
		black.AddComponent<CanvasGroup>();
		ads.blackScreen = black;

		GameObject provider = Obj("UnionAppAdapter", go);
		adapter = provider.AddComponent<UnionAppAdapter>();
		ads.adProviderObjects = new GameObject[] { provider };
		return ads;
	}

	// ------------------------------------------------------------------------------------------
	// GameScene
	// ------------------------------------------------------------------------------------------

	public class GameSceneObjects
	{
		public Camera camera;
		public AutoCam autoCam;
		public GameObject canvas;
		public UserInterface userInterface;
		public TransitionAnim transitionAnim;

		public GameObject titleScreen;
		public Titlescreen titlescreen;
		public GameObject menuPanel;
		public GameObject levelSelectPanel;
		public LevelSelect levelSelect;
		public GameObject settingsPanel;
		public Settings settings;
		public GameObject storePanel;
		public StorePanel store;
		public GameObject moreGamesPanel;
		public GameObject exitPanel;

		public GameObject garageScreen;
		public Garage garage;
		public GameObject garageObject;

		public GameObject gameScreen;
		public GameHud gameHud;
		public GameObject hudPanel;
		public GameObject pausePanel;
		public GameObject hitContinuePanel;
		public GameObject tutorialPanel;
		public GameObject failPanel;
		public GameObject completePanel;

		public GameObject gameContainer;
		public GameController gameController;
		public LevelContainer levelContainer;
		public PlayerCar playerCar;
		public GameObject ground;
		public GameObject alertColliders;
	}

	/// <summary>
	/// The camera, the UI canvas with UserInterface and its three screens (title, garage, game) plus
	/// the shared store panel and the screen transition, the garage's cars and the game's world
	/// (levels, maps, the aircraft, the ground). Screens and the world start inactive: UserInterface
	/// shows the start screen, and the game screen's GameHud turns the world on.
	/// </summary>
	public static GameSceneObjects BuildGameScene()
	{
		GameSceneObjects s = new GameSceneObjects();

		Obj("EventSystem").AddComponent<EventSystem>();

		// The camera follows the aircraft (AutoCam) and carries the scene's AudioListener.
		GameObject cameraObject = Obj("AircraftCamera");
		cameraObject.tag = "MainCamera";
		s.camera = cameraObject.AddComponent<Camera>();
		AudioListener listener = cameraObject.AddComponent<AudioListener>();
		s.autoCam = cameraObject.AddComponent<AutoCam>();

		s.canvas = UI("Canvas", null);
		s.canvas.AddComponent<Canvas>();
		s.canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1280, 720);
		s.userInterface = s.canvas.AddComponent<UserInterface>();

		s.titleScreen = Panel("TitleScreen", s.canvas);
		s.garageScreen = Panel("GarageScreen", s.canvas);
		s.gameScreen = Panel("GameScreen", s.canvas);

		// Shared by every screen (the game's and the garage's "not enough diamonds" open it).
		s.storePanel = BuildStorePanel(s.canvas, out s.store);

		GameObject transitionObject = Panel("TransitionAnim", s.canvas);
		s.transitionAnim = transitionObject.AddComponent<TransitionAnim>();
		s.transitionAnim.backGameObject = Picture(transitionObject, "TransitionAnimBackground").gameObject;
		s.transitionAnim.backGameObject.AddComponent<CanvasGroup>();
		s.transitionAnim.titleGameObject = Label(transitionObject, "TransitionAnimTitle", "PLANE PARKING", false).gameObject;

		BuildTitlescreen(s);
		s.garageObject = BuildGarageCars(CarCount);
		BuildGarage(s);
		s.gameContainer = Obj("GameContainer", null, false);
		BuildGameHud(s);
		BuildGameWorld(s);
		s.autoCam.target = s.playerCar.transform;

		s.userInterface.screens = new GameObject[] { s.titleScreen, s.garageScreen, s.gameScreen };
		s.userInterface.transitionAnim = s.transitionAnim;
		s.userInterface.audioListener = listener;
		s.userInterface.storePanel = s.storePanel;
		s.userInterface.levelSelect = s.levelSelectPanel;
		s.userInterface.startScreen = ScreenName.Titlescreen;

		return s;
	}

	// ---- Title screen ----

	public static void BuildTitlescreen(GameSceneObjects s)
	{
		GameObject screen = s.titleScreen;
		s.titlescreen = screen.AddComponent<Titlescreen>();

		s.menuPanel = Panel("MainMenuPanel", screen);
		s.levelSelectPanel = BuildLevelSelectPanel(screen, out s.levelSelect);
		s.settingsPanel = BuildSettingsPanel(screen, out s.settings);
		s.moreGamesPanel = BuildMoreGamesPanel(screen);
		s.exitPanel = BuildExitPanel(screen);

		GameObject menu = s.menuPanel;
		Picture(menu, "MenuBackground");
		Label(menu, "TitleLabel", "PLANE PARKING");
		PanelBtn(menu, "PlayButton", "PLAY", s.levelSelectPanel);
		PanelBtn(menu, "SettingsButton", "SETTINGS", s.settingsPanel);
		PanelBtn(menu, "StoreButton", "STORE", s.storePanel);
		PanelBtn(menu, "MoreGamesButton", "MORE GAMES", s.moreGamesPanel);
		PanelBtn(menu, "QuitButton", "QUIT", s.exitPanel);
		BuildCurrencyPanel(menu, "CurrencyPanel", "DiamondsLabel");

		s.titlescreen.menuPanel = s.menuPanel;
	}

	public static CurrencyPanel BuildCurrencyPanel(GameObject parent, string name, string labelName)
	{
		GameObject go = UI(name, parent);
		Picture(go, name + "Icon");
		CurrencyPanel currency = go.AddComponent<CurrencyPanel>();
		currency.coinsLabel = Label(go, labelName, "0");
		return currency;
	}

	/// <summary>
	/// Packs (3 pack buttons) and levels (6 level buttons with 3 stars each) as UIDynamicTables whose
	/// element is their own child; the elements are made here, as the editor saves them in the scene.
	/// </summary>
	public static GameObject BuildLevelSelectPanel(GameObject parent, out LevelSelect levelSelect)
	{
		GameObject panel = Panel("LevelSelectPanel", parent);
		levelSelect = panel.AddComponent<LevelSelect>();
		Picture(panel, "LevelSelectBackground");
		Label(panel, "LevelSelectTitle", "SELECT MISSION");

		// Packs
		GameObject packsObject = UI("PacksObject", panel);
		packsObject.AddComponent<CanvasGroup>();
		GameObject packsTableObject = UI("PacksTable", packsObject);
		packsTableObject.AddComponent<HorizontalLayoutGroup>();
		UIDynamicTable packsTable = packsTableObject.AddComponent<UIDynamicTable>();

		GameObject packElement = UI("PackButton", packsTableObject);
		packElement.AddComponent<Image>().sprite = BlankSprite("PackButton");
		packElement.AddComponent<Button>();
		packElement.AddComponent<ButtonSound>();
		PackButton packButton = packElement.AddComponent<PackButton>();
		packButton.title = Label(packElement, "PackTitle", "PACK 01");
		packButton.locked = new GameObject[] { Picture(packElement, "PackLockedIcon").gameObject };
		packButton.free = new GameObject[] { Picture(packElement, "PackFreeIcon").gameObject };

		packsTable.element = packElement;
		packsTable.number = PackCount;

		// Levels
		GameObject levelsObject = UI("LevelsObject", panel, false);
		levelsObject.AddComponent<CanvasGroup>();
		GameObject levelsTableObject = UI("LevelsTable", levelsObject);
		levelsTableObject.AddComponent<GridLayoutGroup>();
		UIDynamicTable levelsTable = levelsTableObject.AddComponent<UIDynamicTable>();

		GameObject levelElement = UI("LevelButton", levelsTableObject);
		levelElement.AddComponent<Image>().sprite = BlankSprite("LevelButton");
		levelElement.AddComponent<Button>();
		levelElement.AddComponent<ButtonSound>();
		LevelButton levelButton = levelElement.AddComponent<LevelButton>();
		levelButton.title = Label(levelElement, "LevelTitle", "01");
		levelButton.locked = new GameObject[] { Picture(levelElement, "LevelLockedIcon").gameObject };
		levelButton.free = new GameObject[] { Picture(levelElement, "LevelFreeIcon").gameObject };
		levelButton.unlockButton = Picture(levelElement, "UnlockVideoIcon", false).gameObject;

		GameObject starsObject = UI("Stars", levelElement);
		starsObject.AddComponent<HorizontalLayoutGroup>();
		UIDynamicTable stars = starsObject.AddComponent<UIDynamicTable>();
		GameObject star = UI("Star", starsObject);
		CustomToggleElements starToggle = star.AddComponent<CustomToggleElements>();
		starToggle.startValue = false;
		starToggle.activeObjects = new GameObject[] { Picture(star, "StarOn").gameObject };
		starToggle.disabledObjects = new GameObject[] { Picture(star, "StarOff").gameObject };
		stars.element = star;
		stars.number = 3;
		levelButton.stars = stars;

		levelsTable.element = levelElement;
		levelsTable.number = LevelsPerPack;

		Btn(levelsObject, "LevelsBackButton", "PACKS", levelSelect.backToPanels);

		BackBtn(panel);

		levelSelect.packsObject = packsObject;
		levelSelect.levelsObject = levelsObject;
		levelSelect.packsTable = packsTable;
		levelSelect.levelsTable = levelsTable;
		return panel;
	}

	public static GameObject BuildSettingsPanel(GameObject parent, out Settings settings)
	{
		GameObject panel = Panel("SettingsPanel", parent);
		settings = panel.AddComponent<Settings>();
		Picture(panel, "SettingsBackground");
		Label(panel, "SettingsTitle", "SETTINGS");

		settings.musicToggle = Switch(panel, "MusicToggle", "MUSIC", true);
		settings.soundToggle = Switch(panel, "SoundToggle", "SOUND", true);

		GameObject controls = UI("ControlToggles", panel);
		ToggleGroup controlGroup = controls.AddComponent<ToggleGroup>();
		settings.controlToggles = new Toggle[] {
			Switch(controls, "JoystickControlToggle", "JOYSTICK", true, controlGroup),
			Switch(controls, "TiltControlToggle", "TILT", false, controlGroup)
		};

		GameObject positions = UI("PositionToggles", panel);
		ToggleGroup positionGroup = positions.AddComponent<ToggleGroup>();
		settings.positionToggles = new Toggle[] {
			Switch(positions, "LeftPositionToggle", "LEFT", false, positionGroup),
			Switch(positions, "RightPositionToggle", "RIGHT", true, positionGroup)
		};

		GameObject sensitivity = UI("SensitivitySlider", panel);
		Slider slider = sensitivity.AddComponent<Slider>();
		slider.minValue = 0.1f;
		slider.maxValue = 1f;
		slider.value = 0.5f;
		Label(sensitivity, "SensitivityLabel", "SENSITIVITY");
		settings.sensitivityControl = slider;

		Btn(panel, "ResetProgressButton", "RESET PROGRESS", settings.resetProgress);
		BackBtn(panel);
		return panel;
	}

	/// <summary>
	/// The store: a table of diamond packs (row 0 is the free video pack), the remove-ads note, the
	/// restore button and the skip-ads badge.
	/// </summary>
	public static GameObject BuildStorePanel(GameObject parent, out StorePanel store)
	{
		GameObject panel = Panel("StorePanel", parent);
		store = panel.AddComponent<StorePanel>();
		Picture(panel, "StoreBackground");
		Label(panel, "StoreTitle", "STORE");

		GameObject tableObject = UI("DiamondsTable", panel);
		tableObject.AddComponent<VerticalLayoutGroup>();
		UIDynamicTable table = tableObject.AddComponent<UIDynamicTable>();

		GameObject item = UI("StoreItem", tableObject);
		item.AddComponent<Image>().sprite = BlankSprite("StoreItem");
		item.AddComponent<Button>();
		item.AddComponent<ButtonSound>();
		ItemButtonStore itemButton = item.AddComponent<ItemButtonStore>();
		itemButton.currencyLabel = Label(item, "StoreItemAmount", "");
		itemButton.localPriceLabel = Label(item, "StoreItemPrice", "");
		itemButton.icon = BuildImageArray(item, "StoreItemIcon", 5);

		table.element = item;
		table.refresh();
		store.buttonsDiamondsTable = table;

		store.removeAdsLabel = Label(panel, "RemoveAdsLabel", "ANY PURCHASE REMOVES ADS").gameObject;
		Btn(panel, "RestoreButton", "RESTORE PURCHASES", store.resetTransactions);

		GameObject skipAds = UI("SkipAdsButton", panel);
		skipAds.AddComponent<Image>().sprite = BlankSprite("SkipAdsButton");
		skipAds.AddComponent<SkipAdsButton>();
		Label(skipAds, "SkipAdsLabel", "NO ADS");

		BuildCurrencyPanel(panel, "StoreCurrencyPanel", "StoreDiamondsLabel");
		BackBtn(panel);
		return panel;
	}

	/// <summary>
	/// An Image whose sprite is picked by index among count blank sprites.
	/// </summary>
	public static ImageArray BuildImageArray(GameObject parent, string name, int count)
	{
		Image image = Picture(parent, name);
		ImageArray array = image.gameObject.AddComponent<ImageArray>();
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			sprites[i] = BlankSprite(name + i);
		}
		array.image = image;
		array.sprites = sprites;
		return array;
	}

	public static GameObject BuildMoreGamesPanel(GameObject parent)
	{
		GameObject panel = Panel("MoreGamesPanel", parent);
		CrosspromotionMoreGamesPanel moreGames = panel.AddComponent<CrosspromotionMoreGamesPanel>();
		Picture(panel, "MoreGamesBackground");
		Label(panel, "MoreGamesTitle", "MORE GAMES");

		GameObject tableObject = UI("MoreGamesTable", panel);
		tableObject.AddComponent<GridLayoutGroup>();
		UIDynamicTable table = tableObject.AddComponent<UIDynamicTable>();
		GameObject item = UI("MoreGamesItem", tableObject);
		item.AddComponent<Image>().sprite = BlankSprite("MoreGamesItem");
		item.AddComponent<Button>();
		CrosspromotionPanelButton button = item.AddComponent<CrosspromotionPanelButton>();
		button.image = Picture(item, "MoreGamesItemImage");
		button.title = Label(item, "MoreGamesItemTitle", "");
		table.element = item;
		table.refresh();
		moreGames.table = table;

		BackBtn(panel);
		return panel;
	}

	public static GameObject BuildExitPanel(GameObject parent)
	{
		GameObject panel = Panel("ExitPanel", parent);
		ExitPanel exit = panel.AddComponent<ExitPanel>();
		Picture(panel, "ExitBackground");
		Label(panel, "ExitTitle", "EXIT GAME?");
		Btn(panel, "ExitButton", "EXIT", exit.exitClick);
		BackBtn(panel, "BackButton", "NO");
		return panel;
	}

	// ---- Garage ----

	/// <summary>
	/// The garage's 3D display (inactive until the garage shows it) with count cars, each with its
	/// specials (speed, acceleration, handling, 25 fills a bar).
	/// </summary>
	public static GameObject BuildGarageCars(int count)
	{
		GameObject garageObject = Obj("GarageObject", null, false);
		for (int i = 0; i < count; i++)
		{
			GameObject car = Obj("Car" + i.ToString("00"), garageObject, false);
			Mesh("CarModel", car);
			CarSpecials specials = car.AddComponent<CarSpecials>();
			specials.speed = 8 + (i * 17) / (count - 1);
			specials.acceleration = 6 + (i * 18) / (count - 1);
			specials.handling = 10 + ((i * 7) % 15);
		}
		return garageObject;
	}

	public static void BuildGarage(GameSceneObjects s)
	{
		GameObject screen = s.garageScreen;
		Garage garage = screen.AddComponent<Garage>();
		s.garage = garage;

		GameObject menu = Panel("GarageMenuPanel", screen);
		Label(menu, "GarageTitle", "GARAGE");

		GameObject bars = UI("CarSpecialsBars", menu);
		garage.speedFill = BuildBar(bars, "Speed", "SPEED");
		garage.accFill = BuildBar(bars, "Acceleration", "ACCELERATION");
		garage.handlingFill = BuildBar(bars, "Handling", "HANDLING");

		garage.leftButton = Btn(menu, "GarageLeftButton", "<").gameObject;
		garage.rightButton = Btn(menu, "GarageRightButton", ">").gameObject;
		Button buy = Btn(menu, "BuyButton", null);
		garage.buyButton = buy.gameObject;
		garage.buyLabel = Label(buy.gameObject, "BuyPriceLabel", "0");
		garage.playButton = Btn(menu, "GaragePlayButton", "PLAY").gameObject;

		GameObject locked = UI("LockedCarPanel", menu, false);
		Picture(locked, "LockedCarIcon");
		Label(locked, "LockedCarLabel", "COMING SOON");
		garage.lockedCarPanel = locked;

		garage.specialHudLife = Picture(menu, "SpecialHudLife", false).gameObject;
		garage.specialHudTime = Picture(menu, "SpecialHudTime", false).gameObject;
		garage.specialTextLife = Label(menu, "SpecialTextLife", "+1 LIFE", false).gameObject;
		garage.specialTextTime = Label(menu, "SpecialTextTime", "+10 SEC", false).gameObject;

		Button back = Btn(menu, "GarageBackButton", "BACK");
		ClickToScreen toLevels = back.gameObject.AddComponent<ClickToScreen>();
		toLevels.screen = ScreenName.Titlescreen;
		toLevels.firstPanel = s.levelSelectPanel;

		BuildCurrencyPanel(menu, "GarageCurrencyPanel", "GarageDiamondsLabel");

		garage.menuPanel = menu;
		garage.garageObject = s.garageObject;
		GameObject[] cars = new GameObject[s.garageObject.transform.childCount];
		for (int i = 0; i < cars.Length; i++)
		{
			cars[i] = s.garageObject.transform.GetChild(i).gameObject;
		}
		garage.carsArray = cars;
		garage.carsPerformance = new GameObject[] { bars };
	}

	static Image BuildBar(GameObject parent, string name, string label)
	{
		GameObject bar = UI(name + "Bar", parent);
		Picture(bar, name + "BarBackground");
		Label(bar, name + "BarLabel", label);
		Image fill = Picture(bar, name + "Fill");
		fill.type = Image.Type.Filled;
		return fill;
	}

	// ---- Game screen ----

	public static void BuildGameHud(GameSceneObjects s)
	{
		GameObject screen = s.gameScreen;
		GameHud hud = screen.AddComponent<GameHud>();
		s.gameHud = hud;

		// HUD
		GameObject hudPanel = Panel("HudPanel", screen);
		s.hudPanel = hudPanel;
		hud.timeLabel = Label(hudPanel, "TimeLabel", "00:00:00");
		GameObject hudStars = UI("HudStars", hudPanel);
		hud.starsObjects = new GameObject[] {
			Picture(hudStars, "HudStar1").gameObject,
			Picture(hudStars, "HudStar2").gameObject,
			Picture(hudStars, "HudStar3").gameObject
		};

		s.pausePanel = Panel("PausePanel", screen);
		PanelBtn(hudPanel, "PauseButton", "II", s.pausePanel);
		Btn(hudPanel, "AbandonButton", "ABANDON", hud.clickAbandonLevel);

		Button engine = Btn(hudPanel, "EngineButton", "ENGINE");
		CustomToggleElements engineToggle = engine.gameObject.AddComponent<CustomToggleElements>();
		engineToggle.startValue = false;
		engineToggle.activeObjects = new GameObject[] { Picture(engine.gameObject, "EngineOnIcon").gameObject };
		engineToggle.disabledObjects = new GameObject[] { Picture(engine.gameObject, "EngineOffIcon").gameObject };

		GameObject leftControls = UI("LeftControls", hudPanel);
		GameObject leftJoystick = Picture(leftControls, "LeftJoystick").gameObject;
		leftJoystick.AddComponent<ETCJoystick>();
		GameObject rightControls = UI("RightControls", hudPanel);
		GameObject rightJoystick = Picture(rightControls, "RightJoystick").gameObject;
		rightJoystick.AddComponent<ETCJoystick>();

		GameObject alertImage = Picture(hudPanel, "AlertImage", false).gameObject;
		Label(alertImage, "AlertLabel", "LEAVING THE AREA!");

		// Pause
		GameObject pause = s.pausePanel;
		pause.AddComponent<PausePanel>();
		Picture(pause, "PauseBackground");
		Label(pause, "PauseTitle", "PAUSED");
		Btn(pause, "RestartButton", "RESTART", hud.restartClick);
		Btn(pause, "MenuButton", "MENU", hud.menuClick);
		Btn(pause, "LevelsButton", "LEVELS", hud.levelClick);
		Btn(pause, "GarageButton", "GARAGE", hud.garageClick);
		BackBtn(pause, "BackButton", "RESUME");

		// Hit continue
		GameObject hitContinue = Panel("HitContinuePanel", screen);
		s.hitContinuePanel = hitContinue;
		HitContinuePanel hitPanel = hitContinue.AddComponent<HitContinuePanel>();
		hitPanel.titleLabel = Label(hitContinue, "HitContinueTitle", "");
		hitPanel.adsButton = Btn(hitContinue, "HitContinueAdsButton", "CONTINUE (VIDEO)", hud.clickContinueForFree, false).gameObject;

		// Tutorial
		GameObject tutorial = Panel("TutorialPanel", screen);
		s.tutorialPanel = tutorial;
		TutorialPanel tutorialPanel = tutorial.AddComponent<TutorialPanel>();
		Picture(tutorial, "TutorialBackground");
		Label(tutorial, "TutorialLabel", "START THE ENGINE, STEER WITH THE JOYSTICK, FLY THROUGH THE CHECKPOINTS AND PARK");
		tutorialPanel.moreGamesObject = Picture(tutorial, "TutorialMoreGames").gameObject;
		Btn(tutorial, "TutorialCloseButton", "OK", hud.closeTutorial);

		// Fail: continueButton is the video continue (FailPanel shows it when a video is ready),
		// continueButton2 the 1000-diamond one (FailPanel keeps it hidden).
		GameObject fail = Panel("FailPanel", screen);
		s.failPanel = fail;
		FailPanel failPanel = fail.AddComponent<FailPanel>();
		Picture(fail, "FailBackground");
		failPanel.titleLabel = Label(fail, "FailTitle", "");
		failPanel.timeTargetLabel = Label(fail, "FailTargetTime", "");
		failPanel.continueButton = Btn(fail, "ContinueFreeButton", "CONTINUE (VIDEO)", hud.clickContinueForFree).gameObject;
		failPanel.continueButton2 = Btn(fail, "ContinueFor1Button", "CONTINUE (1000)", hud.clickContinueFor1).gameObject;
		Btn(fail, "FailRestartButton", "RESTART", hud.restartClick);
		Btn(fail, "FailMenuButton", "MENU", hud.menuClick);

		// Complete
		GameObject complete = Panel("CompletePanel", screen);
		s.completePanel = complete;
		CompletePanel completePanel = complete.AddComponent<CompletePanel>();
		Picture(complete, "CompleteBackground");
		completePanel.levelLabel = Label(complete, "CompleteLevelLabel", "");
		GameObject completeStars = UI("CompleteStars", complete);
		completePanel.tweenStars = new GameObject[] {
			Picture(completeStars, "CompleteStar1").gameObject,
			Picture(completeStars, "CompleteStar2").gameObject,
			Picture(completeStars, "CompleteStar3").gameObject
		};
		completePanel.timeMissionLabel = Label(complete, "CompleteMissionTime", "");
		completePanel.timeTargetLabel = Label(complete, "CompleteTargetTime", "");
		completePanel.rewardReceived = Label(complete, "CompleteReward", "");
		completePanel.continueButton = Btn(complete, "CompleteContinueButton", "CONTINUE", hud.clickContinueFromWin).gameObject;
		Btn(complete, "CompleteRestartButton", "RESTART", hud.restartClick);
		Btn(complete, "CompleteMenuButton", "MENU", hud.menuClick);

		hud.hudPanel = hudPanel;
		hud.gameContainer = s.gameContainer;
		hud.hitContinuePanel = hitContinue;
		hud.tutorialPanel = tutorial;
		hud.failPanel = fail;
		hud.completePanel = complete;
		hud.AircraftCamera = s.camera.gameObject;

		// GameController lives with the world (on while the game screen is); its controls are the
		// HUD's.
		GameController controller = s.gameContainer.AddComponent<GameController>();
		controller.leftControls = new GameObject[] { leftControls };
		controller.rightControls = new GameObject[] { rightControls };
		controller.joysticks = new GameObject[] { leftJoystick, rightJoystick };
		controller.engines = new GameObject[] { engine.gameObject };
		s.gameController = controller;

		// The area alert (a trigger around the play area), on once the game starts.
		GameObject alert = Obj("AlertColliders", s.gameContainer, false);
		LeavingAreaAlert leavingArea = alert.AddComponent<LeavingAreaAlert>();
		alert.AddComponent<AudioSource>();
		BoxCollider trigger = alert.AddComponent<BoxCollider>();
		trigger.isTrigger = true;
		leavingArea.alertImage = alertImage;
		leavingArea.alertSound = new AudioClip();
		hud.alertColiders = alert;
		s.alertColliders = alert;
	}

	/// <summary>
	/// The world: maps (one per pack), the 18 levels (start point and 2-3 parking spots each, along a
	/// route hundreds of units long), the aircraft with one skin per garage car, and the ground.
	/// </summary>
	public static void BuildGameWorld(GameSceneObjects s)
	{
		GameObject world = s.gameContainer;

		GameObject levels = Obj("Levels", world);
		s.levelContainer = levels.AddComponent<LevelContainer>();

		GameObject[] maps = new GameObject[PackCount];
		for (int p = 0; p < PackCount; p++)
		{
			maps[p] = Obj("Map" + (p + 1), levels, false);
			Mesh("Runway", maps[p]);
			Mesh("Hangar", maps[p]);
		}
		s.levelContainer.mapObjects = maps;

		LevelClass[] levelArray = new LevelClass[LevelCount];
		for (int n = 0; n < LevelCount; n++)
		{
			levelArray[n] = BuildLevel(levels, n, maps[n / LevelsPerPack]);
		}
		s.levelContainer.levelArray = levelArray;

		s.playerCar = BuildAircraft(world, CarCount);

		s.ground = Obj("Ground", world);
		BoxCollider groundCollider = s.ground.AddComponent<BoxCollider>();
		groundCollider.size = new Vector3(4000, 1, 4000);

		// The arrow over the aircraft that points at the next spot.
		ParkingManager parking = Obj("ParkingManager", world).AddComponent<ParkingManager>();
		parking.playerCar = s.playerCar.gameObject;
		parking.arrowCarPrefab = Mesh("ArrowTemplate", world, false);
	}

	/// <summary>
	/// Level n (0-17): pack n / 6, mission n % 6. Times {3 stars, 2 stars, limit} grow a little with
	/// the mission and the pack; spots lie 150+ units apart along +z from the start point.
	/// </summary>
	public static LevelClass BuildLevel(GameObject parent, int n, GameObject map)
	{
		int pack = n / LevelsPerPack;
		int mission = n % LevelsPerPack;
		GameObject go = Obj("Level" + (n + 1).ToString("00"), parent, false);
		LevelClass level = go.AddComponent<LevelClass>();
		level.mapObject = map;
		float extra = 2 * mission + 5 * pack;
		level.timeLevel = new float[] { 30 + extra, 45 + extra, 60 + extra };
		level.startPoint = Obj("StartPoint", go, new Vector3(0, 2, 0));

		int spots = 2 + (n % 2);
		ParkingSpot[] spotArray = new ParkingSpot[spots];
		for (int k = 0; k < spots; k++)
		{
			spotArray[k] = BuildParkingSpot(go, "Spot" + (k + 1), SpotPosition(n, k), k == spots - 1);
		}
		level.parkingSpotArray = spotArray;
		return level;
	}

	/// <summary>
	/// Where spot k of level n is: z = 150 (k + 1) + 20 mission + 50 pack, x alternating 0 / ±40.
	/// </summary>
	public static Vector3 SpotPosition(int n, int k)
	{
		int pack = n / LevelsPerPack;
		int mission = n % LevelsPerPack;
		float x = (k % 2 == 0 ? 0f : 40f) * (mission % 2 == 0 ? 1f : -1f);
		float z = 150f * (k + 1) + 20f * mission + 50f * pack;
		return new Vector3(x, 2f, z);
	}

	public static ParkingSpot BuildParkingSpot(GameObject level, string name, Vector3 position, bool isParkingPlace)
	{
		GameObject go = Obj(name, level, position);
		go.AddComponent<AlphaCollector>();
		ParkingSpot spot = go.AddComponent<ParkingSpot>();
		spot.type = isParkingPlace ? ParkingSpot.ParkingSpotType.ParkingPlace : ParkingSpot.ParkingSpotType.CheckPoint;
		spot.focusGameObject = Mesh("SpotFocus", go);
		spot.disabledGameObject = Mesh("SpotDisabled", go, false);
		return spot;
	}

	/// <summary>
	/// The player's aircraft: physics body, flight controller, engine sound, collision check, a
	/// collider, tag "plane", one skin per garage car and the engine exhaust.
	/// </summary>
	public static PlayerCar BuildAircraft(GameObject parent, int skins)
	{
		GameObject go = Obj("Aircraft", parent, new Vector3(0, 2, 0));
		go.tag = "plane";
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.drag = 0.1f;
		go.AddComponent<AeroplaneController>();
		go.AddComponent<AudioSource>();
		// The game's own listener: UserInterface turns the menus' one (on the camera) off in the game.
		go.AddComponent<AudioListener>();
		go.AddComponent<BoxCollider>().size = new Vector3(10, 3, 12);
		go.AddComponent<CarCollider>();
		PlayerCar car = go.AddComponent<PlayerCar>();

		CarSkinElement[] cars = new CarSkinElement[skins];
		for (int i = 0; i < skins; i++)
		{
			GameObject skin = Obj("Skin" + i.ToString("00"), go, i == 0);
			Mesh("Body", skin);
			Obj("CoM", skin);
			cars[i] = skin.AddComponent<CarSkinElement>();
		}
		car.cars = cars;

		GameObject exhaust = Obj("EngineParticles", go);
		exhaust.AddComponent<EllipsoidParticleEmitter>();
		exhaust.AddComponent<JetEngine>();
		car.engineParticles = new GameObject[] { exhaust };
		return car;
	}
}
