/*
 * Builds the game's two scenes in code and registers them with Host by name. Register only stores
 * the builders; BuildPreloader creates the manager objects and the splash, and BuildGameScene
 * builds the camera, the canvas with UserInterface and its screens, then fills each screen and the
 * world. Builders pass objects to each other through component fields: UserInterface.levelSelect
 * set by the title screen is read by the garage, and the world object and camera are handed to the
 * HUD. Small helpers (Back, Table, Element, Toggled, Currency, Bar) build repeated pieces on top
 * of SceneKit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

// The game's two scenes, built in code the way the Unity scenes wire the game's classes.
public static class Scenes
{
	/// <summary>
	/// Keys for Host.RegisterScene; Program.Start loads PreloaderScene by this name, so the two
	/// must match.
	/// </summary>
	public const string PreloaderScene = "Preloader";
	public const string GameScene = "GameScene";

	// One past Garage.maxCars (25), so the last car is locked.
	const int CarCount = 26;
	/// <summary>
	/// Used both as the levels table's button count and to split a global level index into pack and
	/// mission in BuildWorld.
	/// </summary>
	const int LevelsPerPack = DataManager.levelsPerPack;

	// Build order: 0 Preloader, 1 GameScene.
	public static void Register()
	{
		// The builder delegate is stored, not run here; Program.Start calls Register before
		// Host.LoadScene, so a scene loaded before registration would have no builder.
		Host.RegisterScene(PreloaderScene, BuildPreloader);
		Host.RegisterScene(GameScene, BuildGameScene);
	}

	// The persistent managers, one object each, and the splash (Preloader1 opens GameScene).
	static void BuildPreloader()
	{
		Obj("DataManager").AddComponent<DataManager>();
		// The data manager's settings are filled in right after the component is added, with an
		// empty list of local data strings.
		LocalDataManager data = Obj("LocalDataManager").AddComponent<LocalDataManager>();
		data.bundleId = "com.example.planeparking";
		data.customSpreadsheetId = "game";
		data.customSpreadsheetPass = string.Empty;
		data.localDataStrings = new List<string>();

		GameObject sound = Obj("SoundManager");
		sound.AddComponent<AudioController>();
		sound.AddComponent<SoundManager>();

		GameObject transitions = UI("TransitionManager", null);
		transitions.AddComponent<Canvas>();
		TransitionManager manager = transitions.AddComponent<TransitionManager>();
		// The splash transition starts inactive under its own canvas, and its title and loading
		// labels are inactive too; only TransitionManager.transition links the manager to it.
		GameObject transitionObject = UI("Transition", transitions, false);
		Transition transition = transitionObject.AddComponent<Transition>();
		transition.backGameObject = Back(transitionObject, "TransitionBackground");
		transition.titleGameObject = Label(transitionObject, "TransitionTitle", "PLANE PARKING", false).gameObject;
		transition.loadGameObject = Label(transitionObject, "LoadingLabel", "Loading", false).gameObject;
		manager.transition = transition;

		Obj("UnScaledTime").AddComponent<UnScaledTime>();
		Obj("WebManager").AddComponent<WebManager>();
		Obj("AnalyticsManager").AddComponent<AnalyticsManager>();

		// The purchase failed template (inactive, like a prefab): a copy's button cancels that copy.
		GameObject storeObject = Obj("StoreManager");
		StoreManager store = storeObject.AddComponent<StoreManager>();
		GameObject failed = Panel("PurchaseFailedPanel", storeObject);
		failed.AddComponent<PurchaseFailed>();
		Label(failed, "PurchaseFailedLabel", "PURCHASE FAILED");
		// The button's target is the panel that holds it, an object inside the same hierarchy, so
		// a copy of the panel points at its own copy and clickCancel reaches that copy.
		PersistentClick click = Btn(failed, "PurchaseCancelButton", "OK").AddComponent<PersistentClick>();
		click.target = failed;
		click.methodName = "clickCancel";
		store.purchaseFailedPanel = failed;

		// Four thumbnail sprites, named Thumb0 to Thumb3 by Sprites' name-plus-index rule.
		Obj("CrosspromotionManager").AddComponent<CrosspromotionManager>().thumbSprites = Sprites("Thumb", 4);
		Obj("SocialManager").AddComponent<SocialManager>();

		GameObject canvas = UI("PreloaderCanvas", null);
		canvas.AddComponent<Canvas>();
		// Panel defaults to inactive, so the logo starts hidden.
		canvas.AddComponent<Preloader1>().logo = Panel("Logo", canvas);
	}

	/// <summary>
	/// A blank picture with its own CanvasGroup, used as the background of both transitions and as
	/// the ad black screen.
	/// </summary>
	static GameObject Back(GameObject parent, string name)
	{
		GameObject back = Picture(parent, name);
		back.AddComponent<CanvasGroup>();
		return back;
	}

	// The camera, the canvas with UserInterface, its three screens, the shared store panel and the
	// screen transition, the garage's cars and the game's world. GlobalAdManager lives here, not in
	// the Preloader: its Start reads the sheets' data, which is in by the time GameScene loads.
	static void BuildGameScene()
	{
		GameObject adsObject = UI("GlobalAdManager", null);
		adsObject.AddComponent<Canvas>();
		GlobalAdManager ads = adsObject.AddComponent<GlobalAdManager>();
		ads.blackScreen = Back(adsObject, "AdBlackScreen");
		// The adapter is a child of the ad manager's object and the only entry in
		// adProviderObjects.
		GameObject provider = Obj("UnionAppAdapter", adsObject);
		provider.AddComponent<UnionAppAdapter>();
		ads.adProviderObjects = new GameObject[] { provider };

		Obj("EventSystem").AddComponent<EventSystem>();

		GameObject camera = Obj("AircraftCamera");
		// The camera gets the MainCamera tag; its AudioListener is handed to UserInterface further
		// down.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		AudioListener listener = camera.AddComponent<AudioListener>();
		AutoCam autoCam = camera.AddComponent<AutoCam>();

		GameObject canvas = UI("Canvas", null);
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1280, 720);
		UserInterface ui = canvas.AddComponent<UserInterface>();
		// Index 0 is the title screen, 1 the garage and 2 the game screen; BuildTitlescreen,
		// BuildGarage and BuildGameHud read these indices, so reordering the array rewires them.
		ui.screens = new GameObject[] { Panel("TitleScreen", canvas), Panel("GarageScreen", canvas), Panel("GameScreen", canvas) };
		// The store panel hangs off the canvas rather than a screen, so the title menu can open
		// it; Program.Show lists it among the panels next to the screens.
		ui.storePanel = BuildStorePanel(canvas);

		// Unlike the other panels this one is built active; Program.Show skips it by comparing
		// against ui.transitionAnim.
		GameObject transitionObject = Panel("TransitionAnim", canvas, true);
		TransitionAnim transition = transitionObject.AddComponent<TransitionAnim>();
		transition.backGameObject = Back(transitionObject, "TransitionAnimBackground");
		transition.titleGameObject = Label(transitionObject, "TransitionAnimTitle", "PLANE PARKING", false).gameObject;
		ui.transitionAnim = transition;
		ui.audioListener = listener;

		// Order matters: the title screen sets ui.levelSelect, which the garage's back button
		// needs, and the world must exist before the HUD adds GameController and the alert
		// colliders to it.
		BuildTitlescreen(ui);
		BuildGarage(ui);
		// The world container starts inactive; BuildWorld returns the aircraft so the camera can
		// follow it.
		GameObject world = Obj("GameContainer", null, false);
		GameObject aircraft = BuildWorld(world);
		BuildGameHud(ui.screens[2], world, camera);
		autoCam.target = aircraft.transform;
	}

	static void BuildTitlescreen(UserInterface ui)
	{
		GameObject screen = ui.screens[0];
		Titlescreen titlescreen = screen.AddComponent<Titlescreen>();
		// Every target panel is built before the menu buttons, because PanelBtn needs the panel
		// object to store in ClickToPanel.
		GameObject menu = Panel("MainMenuPanel", screen);
		ui.levelSelect = BuildLevelSelectPanel(screen);
		GameObject settings = BuildSettingsPanel(screen);
		GameObject moreGames = BuildMoreGamesPanel(screen);

		GameObject exit = Panel("ExitPanel", screen);
		ExitPanel exitPanel = exit.AddComponent<ExitPanel>();
		Label(exit, "ExitTitle", "EXIT GAME?");
		// The method group becomes a UnityAction bound to this ExitPanel instance.
		Btn(exit, "ExitButton", "EXIT", exitPanel.exitClick);
		BackBtn(exit, "NO");

		Label(menu, "TitleLabel", "PLANE PARKING");
		PanelBtn(menu, "PlayButton", "PLAY", ui.levelSelect);
		PanelBtn(menu, "SettingsButton", "SETTINGS", settings);
		PanelBtn(menu, "StoreButton", "STORE", ui.storePanel);
		PanelBtn(menu, "MoreGamesButton", "MORE GAMES", moreGames);
		PanelBtn(menu, "QuitButton", "QUIT", exit);
		Currency(menu, "CurrencyPanel", "DiamondsLabel");
		titlescreen.menuPanel = menu;
	}

	static void Currency(GameObject parent, string name, string labelName)
	{
		GameObject go = UI(name, parent);
		// Only the label's name differs between currency panels, so a script can tell the menu,
		// store and garage labels apart.
		go.AddComponent<CurrencyPanel>().coinsLabel = Label(go, labelName, "0");
	}

	// A UIDynamicTable whose element (made by the caller) is its own child.
	static UIDynamicTable Table<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		// The layout group of type T goes on the same object as the UIDynamicTable, so the table's
		// cloned rows are laid out by it.
		GameObject go = UI(name, parent, active);
		go.AddComponent<T>();
		return go.AddComponent<UIDynamicTable>();
	}

	static GameObject Element(UIDynamicTable table, string name)
	{
		// The element is a picture button with a click sound, kept as a child of the table and
		// stored as the table's element.
		GameObject go = Picture(table.gameObject, name);
		go.AddComponent<Button>();
		go.AddComponent<ButtonSound>();
		table.element = go;
		return go;
	}

	// Packs and levels (with 3 stars each) as tables, as the editor saves them in the scene.
	static GameObject BuildLevelSelectPanel(GameObject parent)
	{
		GameObject panel = Panel("LevelSelectPanel", parent);
		LevelSelect levelSelect = panel.AddComponent<LevelSelect>();
		Label(panel, "LevelSelectTitle", "SELECT MISSION");

		// The packs list is built active and the levels list inactive, so the panel opens on the
		// packs; LevelsBackButton calls backToPanels to return.
		levelSelect.packsObject = Panel("PacksObject", panel, true);
		levelSelect.packsTable = Table<HorizontalLayoutGroup>(levelSelect.packsObject, "PacksTable");
		GameObject pack = Element(levelSelect.packsTable, "PackButton");
		PackButton packButton = pack.AddComponent<PackButton>();
		packButton.title = Label(pack, "PackTitle", "PACK 01");
		packButton.locked = new GameObject[] { Picture(pack, "PackLockedIcon") };
		packButton.free = new GameObject[] { Picture(pack, "PackFreeIcon") };
		levelSelect.packsTable.number = DataManager.globalMaxPacks;

		levelSelect.levelsObject = Panel("LevelsObject", panel);
		levelSelect.levelsTable = Table<GridLayoutGroup>(levelSelect.levelsObject, "LevelsTable");
		GameObject level = Element(levelSelect.levelsTable, "LevelButton");
		LevelButton levelButton = level.AddComponent<LevelButton>();
		levelButton.title = Label(level, "LevelTitle", "01");
		levelButton.locked = new GameObject[] { Picture(level, "LevelLockedIcon") };
		levelButton.free = new GameObject[] { Picture(level, "LevelFreeIcon") };
		levelButton.unlockButton = Picture(level, "UnlockVideoIcon", false);
		// The stars are a table nested inside the level element, so every level button copy
		// carries its own three stars.
		levelButton.stars = Table<HorizontalLayoutGroup>(level, "Stars");
		GameObject star = UI("Star", levelButton.stars.gameObject);
		Toggled(star, "Star");
		levelButton.stars.element = star;
		levelButton.stars.number = 3;
		levelSelect.levelsTable.number = LevelsPerPack;

		Btn(levelSelect.levelsObject, "LevelsBackButton", "PACKS", levelSelect.backToPanels);
		BackBtn(panel);
		return panel;
	}

	// CustomToggleElements (off at start) with an "On" and an "Off" picture.
	static GameObject Toggled(GameObject go, string name)
	{
		CustomToggleElements toggle = go.AddComponent<CustomToggleElements>();
		toggle.startValue = false;
		// Picture names are the given name plus On or Off, so Toggled(star, "Star") makes StarOn
		// and StarOff.
		toggle.activeObjects = new GameObject[] { Picture(go, name + "On") };
		toggle.disabledObjects = new GameObject[] { Picture(go, name + "Off") };
		return go;
	}

	static GameObject BuildSettingsPanel(GameObject parent)
	{
		GameObject panel = Panel("SettingsPanel", parent);
		Settings settings = panel.AddComponent<Settings>();
		Label(panel, "SettingsTitle", "SETTINGS");
		// Switch strips "Toggle" from the name for its label, so MusicToggle gets MusicLabel.
		settings.musicToggle = Switch(panel, "MusicToggle", "MUSIC", true);
		settings.soundToggle = Switch(panel, "SoundToggle", "SOUND", true);

		GameObject controls = UI("ControlToggles", panel);
		ToggleGroup controlGroup = controls.AddComponent<ToggleGroup>();
		// Both control toggles share one ToggleGroup, with joystick on and tilt off; the position
		// toggles do the same with right on.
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
		// Range 0.1 to 1, starting at 0.5; Unity's Slider clamps assigned values, so "set
		// SensitivitySlider 2" leaves 1.
		slider.minValue = 0.1f;
		slider.maxValue = 1f;
		slider.value = 0.5f;
		Label(sensitivity, "SensitivityLabel", "SENSITIVITY");
		settings.sensitivityControl = slider;

		Btn(panel, "ResetProgressButton", "RESET PROGRESS", settings.resetProgress);
		BackBtn(panel);
		return panel;
	}

	// Diamond packs (row 0 is the free video pack), the remove-ads note, restore and the no-ads badge.
	static GameObject BuildStorePanel(GameObject parent)
	{
		GameObject panel = Panel("StorePanel", parent);
		StorePanel store = panel.AddComponent<StorePanel>();
		Label(panel, "StoreTitle", "STORE");

		UIDynamicTable table = Table<VerticalLayoutGroup>(panel, "DiamondsTable");
		GameObject item = Element(table, "StoreItem");
		ItemButtonStore itemButton = item.AddComponent<ItemButtonStore>();
		itemButton.currencyLabel = Label(item, "StoreItemAmount", "");
		itemButton.localPriceLabel = Label(item, "StoreItemPrice", "");
		GameObject icon = Picture(item, "StoreItemIcon");
		itemButton.icon = icon.AddComponent<ImageArray>();
		itemButton.icon.image = icon.GetComponent<Image>();
		// Five icon sprites, StoreItemIcon0 to StoreItemIcon4, for ImageArray to pick from.
		itemButton.icon.sprites = Sprites("StoreItemIcon", 5);
		// refresh runs only after the element is assigned, so the table has its template when it
		// fills.
		table.refresh();
		store.buttonsDiamondsTable = table;

		store.removeAdsLabel = Label(panel, "RemoveAdsLabel", "ANY PURCHASE REMOVES ADS").gameObject;
		Btn(panel, "RestoreButton", "RESTORE PURCHASES", store.resetTransactions);
		GameObject skipAds = Picture(panel, "SkipAdsButton");
		skipAds.AddComponent<SkipAdsButton>();
		Label(skipAds, "SkipAdsLabel", "NO ADS");

		Currency(panel, "StoreCurrencyPanel", "StoreDiamondsLabel");
		BackBtn(panel);
		return panel;
	}

	static GameObject BuildMoreGamesPanel(GameObject parent)
	{
		GameObject panel = Panel("MoreGamesPanel", parent);
		CrosspromotionMoreGamesPanel moreGames = panel.AddComponent<CrosspromotionMoreGamesPanel>();
		Label(panel, "MoreGamesTitle", "MORE GAMES");

		UIDynamicTable table = Table<GridLayoutGroup>(panel, "MoreGamesTable");
		// Built directly instead of through Element, so the more-games item gets no ButtonSound.
		GameObject item = Picture(table.gameObject, "MoreGamesItem");
		item.AddComponent<Button>();
		CrosspromotionPanelButton button = item.AddComponent<CrosspromotionPanelButton>();
		button.image = Picture(item, "MoreGamesItemImage").GetComponent<Image>();
		button.title = Label(item, "MoreGamesItemTitle", "");
		table.element = item;
		table.refresh();
		moreGames.table = table;

		BackBtn(panel);
		return panel;
	}

	// The garage's cars (specials 25 fill a bar), its menu, and the 3D display the garage turns on.
	static void BuildGarage(UserInterface ui)
	{
		GameObject screen = ui.screens[1];
		Garage garage = screen.AddComponent<Garage>();
		GameObject menu = Panel("GarageMenuPanel", screen);
		Label(menu, "GarageTitle", "GARAGE");

		GameObject bars = UI("CarSpecialsBars", menu);
		garage.speedFill = Bar(bars, "Speed", "SPEED");
		garage.accFill = Bar(bars, "Acceleration", "ACCELERATION");
		garage.handlingFill = Bar(bars, "Handling", "HANDLING");
		garage.carsPerformance = new GameObject[] { bars };

		garage.leftButton = Btn(menu, "GarageLeftButton", "<");
		garage.rightButton = Btn(menu, "GarageRightButton", ">");
		// A null label makes Btn skip its label child; the price label is added separately
		// instead.
		garage.buyButton = Btn(menu, "BuyButton", null);
		garage.buyLabel = Label(garage.buyButton, "BuyPriceLabel", "0");
		garage.playButton = Btn(menu, "GaragePlayButton", "PLAY");

		garage.lockedCarPanel = UI("LockedCarPanel", menu, false);
		Label(garage.lockedCarPanel, "LockedCarLabel", "COMING SOON");
		garage.specialHudLife = Picture(menu, "SpecialHudLife", false);
		garage.specialHudTime = Picture(menu, "SpecialHudTime", false);
		garage.specialTextLife = Label(menu, "SpecialTextLife", "+1 LIFE", false).gameObject;
		garage.specialTextTime = Label(menu, "SpecialTextTime", "+10 SEC", false).gameObject;

		// Going back from the garage returns to the title screen with the level select as the
		// first panel.
		ClickToScreen back = Btn(menu, "GarageBackButton", "BACK").AddComponent<ClickToScreen>();
		back.screen = ScreenName.Titlescreen;
		back.firstPanel = ui.levelSelect;
		Currency(menu, "GarageCurrencyPanel", "GarageDiamondsLabel");
		garage.menuPanel = menu;

		// The 3D garage display is a root object outside the canvas and starts inactive; every car
		// under it starts inactive too.
		garage.garageObject = Obj("GarageObject", null, false);
		garage.carsArray = new GameObject[CarCount];
		for (int i = 0; i < CarCount; i++)
		{
			GameObject car = Obj("Car" + i.ToString("00"), garage.garageObject, false);
			CarSpecials specials = car.AddComponent<CarSpecials>();
			// Integer division over CarCount - 1 (25) spreads the stats: car 0 gets speed 8,
			// acceleration 6, handling 10; car 12 gets 8 + 204/25 = 16, 6 + 216/25 = 14, 10 + 84 %
			// 15 = 19; car 25 gets 25, 24 and 10 + 175 % 15 = 20.
			specials.speed = 8 + (i * 17) / (CarCount - 1);
			specials.acceleration = 6 + (i * 18) / (CarCount - 1);
			specials.handling = 10 + ((i * 7) % 15);
			garage.carsArray[i] = car;
		}
	}

	static Image Bar(GameObject parent, string name, string label)
	{
		GameObject bar = UI(name + "Bar", parent);
		Label(bar, name + "BarLabel", label);
		Image fill = Picture(bar, name + "Fill").GetComponent<Image>();
		// The fill image is of the Filled type, so a script can draw a bar by setting its fill
		// amount.
		fill.type = Image.Type.Filled;
		return fill;
	}

	// The game screen's HUD and panels; GameController and the area alert live with the world.
	static void BuildGameHud(GameObject screen, GameObject world, GameObject camera)
	{
		GameHud hud = screen.AddComponent<GameHud>();
		GameObject hudPanel = Panel("HudPanel", screen);
		hud.timeLabel = Label(hudPanel, "TimeLabel", "00:00:00");
		GameObject hudStars = UI("HudStars", hudPanel);
		// Three HUD stars, in order HudStar1 to HudStar3.
		hud.starsObjects = new GameObject[] { Picture(hudStars, "HudStar1"), Picture(hudStars, "HudStar2"), Picture(hudStars, "HudStar3") };

		GameObject pause = Panel("PausePanel", screen);
		PanelBtn(hudPanel, "PauseButton", "II", pause);
		Btn(hudPanel, "AbandonButton", "ABANDON", hud.clickAbandonLevel);
		// The engine button gets EngineOn and EngineOff pictures and becomes GameController's only
		// engine object.
		GameObject engine = Toggled(Btn(hudPanel, "EngineButton", "ENGINE"), "Engine");

		GameController controller = world.AddComponent<GameController>();
		controller.engines = new GameObject[] { engine };
		controller.leftControls = new GameObject[] { UI("LeftControls", hudPanel) };
		controller.rightControls = new GameObject[] { UI("RightControls", hudPanel) };
		controller.joysticks = new GameObject[] {
			Picture(controller.leftControls[0], "LeftJoystick"),
			Picture(controller.rightControls[0], "RightJoystick")
		};
		// Each joystick sits in its own side's control group, left and right.
		foreach (GameObject joystick in controller.joysticks)
		{
			joystick.AddComponent<ETCJoystick>();
		}

		// The alert picture starts hidden and is handed to LeavingAreaAlert further down.
		GameObject alertImage = Picture(hudPanel, "AlertImage", false);
		Label(alertImage, "AlertLabel", "LEAVING THE AREA!");

		pause.AddComponent<PausePanel>();
		Label(pause, "PauseTitle", "PAUSED");
		Btn(pause, "RestartButton", "RESTART", hud.restartClick);
		Btn(pause, "MenuButton", "MENU", hud.menuClick);
		Btn(pause, "LevelsButton", "LEVELS", hud.levelClick);
		Btn(pause, "GarageButton", "GARAGE", hud.garageClick);
		BackBtn(pause, "RESUME");

		hud.hitContinuePanel = Panel("HitContinuePanel", screen);
		HitContinuePanel hitPanel = hud.hitContinuePanel.AddComponent<HitContinuePanel>();
		hitPanel.titleLabel = Label(hud.hitContinuePanel, "HitContinueTitle", "");
		// The video-continue button of the hit panel is built inactive.
		hitPanel.adsButton = Btn(hud.hitContinuePanel, "HitContinueAdsButton", "CONTINUE (VIDEO)", hud.clickContinueForFree, false);

		hud.tutorialPanel = Panel("TutorialPanel", screen);
		Label(hud.tutorialPanel, "TutorialLabel", "START THE ENGINE, STEER WITH THE JOYSTICK, FLY THROUGH THE CHECKPOINTS AND PARK");
		hud.tutorialPanel.AddComponent<TutorialPanel>().moreGamesObject = Picture(hud.tutorialPanel, "TutorialMoreGames");
		Btn(hud.tutorialPanel, "TutorialCloseButton", "OK", hud.closeTutorial);

		// continueButton is the video continue, continueButton2 the 1000-diamond one (kept hidden).
		hud.failPanel = Panel("FailPanel", screen);
		FailPanel failPanel = hud.failPanel.AddComponent<FailPanel>();
		failPanel.titleLabel = Label(hud.failPanel, "FailTitle", "");
		failPanel.timeTargetLabel = Label(hud.failPanel, "FailTargetTime", "");
		failPanel.continueButton = Btn(hud.failPanel, "ContinueFreeButton", "CONTINUE (VIDEO)", hud.clickContinueForFree);
		failPanel.continueButton2 = Btn(hud.failPanel, "ContinueFor1Button", "CONTINUE (1000)", hud.clickContinueFor1);
		Btn(hud.failPanel, "FailRestartButton", "RESTART", hud.restartClick);
		Btn(hud.failPanel, "FailMenuButton", "MENU", hud.menuClick);

		hud.completePanel = Panel("CompletePanel", screen);
		CompletePanel completePanel = hud.completePanel.AddComponent<CompletePanel>();
		completePanel.levelLabel = Label(hud.completePanel, "CompleteLevelLabel", "");
		GameObject completeStars = UI("CompleteStars", hud.completePanel);
		completePanel.tweenStars = new GameObject[] {
			Picture(completeStars, "CompleteStar1"),
			Picture(completeStars, "CompleteStar2"),
			Picture(completeStars, "CompleteStar3")
		};
		completePanel.timeMissionLabel = Label(hud.completePanel, "CompleteMissionTime", "");
		completePanel.timeTargetLabel = Label(hud.completePanel, "CompleteTargetTime", "");
		completePanel.rewardReceived = Label(hud.completePanel, "CompleteReward", "");
		completePanel.continueButton = Btn(hud.completePanel, "CompleteContinueButton", "CONTINUE", hud.clickContinueFromWin);
		Btn(hud.completePanel, "CompleteRestartButton", "RESTART", hud.restartClick);
		Btn(hud.completePanel, "CompleteMenuButton", "MENU", hud.menuClick);

		hud.hudPanel = hudPanel;
		hud.gameContainer = world;
		hud.AircraftCamera = camera;

		// The area alert (a trigger around the play area), on once the game starts.
		hud.alertColiders = Obj("AlertColliders", world, false);
		LeavingAreaAlert leavingArea = hud.alertColiders.AddComponent<LeavingAreaAlert>();
		hud.alertColiders.AddComponent<AudioSource>();
		// A trigger collider, so the area check goes through trigger events rather than a solid
		// wall.
		hud.alertColiders.AddComponent<BoxCollider>().isTrigger = true;
		leavingArea.alertImage = alertImage;
		leavingArea.alertSound = new AudioClip();
	}

	// One map per pack, 18 levels (a start point and 2-3 spots 150+ units apart along +z), the
	// aircraft with one skin per garage car, the ground and the arrow to the next spot.
	static GameObject BuildWorld(GameObject world)
	{
		GameObject levels = Obj("Levels", world);
		LevelContainer container = levels.AddComponent<LevelContainer>();
		container.mapObjects = new GameObject[DataManager.globalMaxPacks];
		// One map per pack, named Map1 upward, each holding a Runway mesh.
		for (int p = 0; p < container.mapObjects.Length; p++)
		{
			container.mapObjects[p] = Obj("Map" + (p + 1), levels, false);
			Mesh("Runway", container.mapObjects[p]);
		}

		container.levelArray = new LevelClass[DataManager.globablTotalLevels];
		for (int n = 0; n < container.levelArray.Length; n++)
		{
			// The global index splits into pack and mission within the pack; the pack picks the
			// level's map.
			int pack = n / LevelsPerPack;
			int mission = n % LevelsPerPack;
			LevelClass level = Obj("Level" + (n + 1).ToString("00"), levels, false).AddComponent<LevelClass>();
			level.mapObject = container.mapObjects[pack];
			float extra = 2 * mission + 5 * pack;
			// Time limits grow with mission and pack: mission 3 of pack 1 has extra = 6 + 5 = 11,
			// giving 41, 56 and 71 seconds.
			level.timeLevel = new float[] { 30 + extra, 45 + extra, 60 + extra };
			level.startPoint = Obj("StartPoint", level.gameObject, new Vector3(0, 2, 0));
			// Even level indices get two spots, odd ones three.
			level.parkingSpotArray = new ParkingSpot[2 + (n % 2)];
			for (int k = 0; k < level.parkingSpotArray.Length; k++)
			{
				// Spots alternate between x 0 and 40, mirrored for odd missions; z is 150 per spot
				// plus 20 per mission plus 50 per pack, so spot 2 of mission 1, pack 0 is at x
				// -40, z 320.
				float x = (k % 2 == 0 ? 0f : 40f) * (mission % 2 == 0 ? 1f : -1f);
				GameObject spotObject = Obj("Spot" + (k + 1), level.gameObject, new Vector3(x, 2f, 150f * (k + 1) + 20f * mission + 50f * pack));
				spotObject.AddComponent<AlphaCollector>();
				ParkingSpot spot = spotObject.AddComponent<ParkingSpot>();
				bool last = k == level.parkingSpotArray.Length - 1;
				// Only the last spot is the parking place; every earlier spot is a checkpoint.
				spot.type = last ? ParkingSpot.ParkingSpotType.ParkingPlace : ParkingSpot.ParkingSpotType.CheckPoint;
				spot.focusGameObject = Mesh("SpotFocus", spotObject);
				spot.disabledGameObject = Mesh("SpotDisabled", spotObject, false);
				level.parkingSpotArray[k] = spot;
			}
			container.levelArray[n] = level;
		}

		// The aircraft starts at the same world position as each level's StartPoint.
		GameObject aircraft = Obj("Aircraft", world, new Vector3(0, 2, 0));
		aircraft.tag = "plane";
		aircraft.AddComponent<Rigidbody>().drag = 0.1f;
		aircraft.AddComponent<AeroplaneController>();
		aircraft.AddComponent<AudioSource>();
		aircraft.AddComponent<CarCollider>();
		PlayerCar car = aircraft.AddComponent<PlayerCar>();
		car.cars = new CarSkinElement[CarCount];
		for (int i = 0; i < CarCount; i++)
		{
			// Names run Skin00 to Skin25, one per garage car, and only the first skin starts
			// active.
			GameObject skin = Obj("Skin" + i.ToString("00"), aircraft, i == 0);
			Obj("CoM", skin);
			// Each skin's model carries the aircraft's collider.
			skin.AddComponent<BoxCollider>().size = new Vector3(10, 3, 12);
			car.cars[i] = skin.AddComponent<CarSkinElement>();
		}
		GameObject exhaust = Obj("EngineParticles", aircraft);
		exhaust.AddComponent<EllipsoidParticleEmitter>();
		exhaust.AddComponent<JetEngine>();
		car.engineParticles = new GameObject[] { exhaust };

		// Program's hit command finds this object by the name Ground, so renaming it breaks that
		// command.
		Obj("Ground", world).AddComponent<BoxCollider>().size = new Vector3(4000, 1, 4000);
		ParkingManager parking = Obj("ParkingManager", world).AddComponent<ParkingManager>();
		parking.playerCar = aircraft;
		// The arrow is an inactive mesh used as a template, like the purchase failed panel.
		parking.arrowCarPrefab = Mesh("ArrowTemplate", world, false);
		return aircraft;
	}
}
