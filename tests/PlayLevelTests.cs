/*
 * Plays levels through the shared Play helpers and checks the level container, player car, HUD and
 * saved data that each step changes. Each test starts a fresh run through Play.ToGame, so no state
 * carries over between tests. The helpers Level, FlyTo and StarsShown read the live singletons, so
 * they only make sense once a level is on screen. Instead of steering, the tests place the car
 * directly on a position and then wait briefly so triggers and the HUD can react.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class PlayLevelTests
{
	/// <summary>
	/// Resolved on every read, so after a restart or level change it returns the level that is
	/// current then, not one captured earlier.
	/// </summary>
	static LevelClass Level
	{
		get { return LevelContainer.Instance.currentLevel; }
	}

	/// <summary>
	/// Moves the car onto the spot with that index and plays half a second so the spot's trigger
	/// logic runs; an index past the array throws.
	/// </summary>
	static void FlyTo(int spot)
	{
		PlayerCar.Instance.transform.position = Level.parkingSpotArray[spot].transform.position;
		Host.Wait(0.5f);
	}

	/// <summary>
	/// Counts only star objects that are themselves active (activeSelf), whatever their parents'
	/// state.
	/// </summary>
	static int StarsShown()
	{
		return System.Array.FindAll(GameHud.Instance.starsObjects, s => s.activeSelf).Length;
	}

	[Fact]
	public void EnteringTheGameShowsItsLevelAtTheStartWithTheEngineOff()
	{
		// Level 1 rather than 0 keeps the current level apart from level 0, whose objects must
		// stay hidden while only the first spot has focus.
		Play.ToGame(0, 1);
		LevelContainer levels = LevelContainer.Instance;
		Assert.Same(levels.levelArray[1], Level);
		Assert.True(Level.gameObject.activeSelf);
		Assert.False(levels.levelArray[0].gameObject.activeSelf);
		Assert.True(Level.mapObject.activeSelf);
		Assert.False(levels.mapObjects[1].activeSelf);
		Assert.True(Level.parkingSpotArray[0].focusGameObject.activeSelf);
		Assert.False(Level.parkingSpotArray[1].focusGameObject.activeSelf);
		Assert.Equal(Level.startPoint.transform.position, PlayerCar.Instance.transform.position);
		Assert.False(GameController.Instance.engineOn);
		Assert.Equal(GameHud.ParkingState.Init, GameHud.Instance.currentState);
		// The expected text is level 1's clock before the engine starts; in Init nothing counts.
		Assert.Equal("01:02:00", GameHud.Instance.timeLabel.text);
		Assert.False(GameHud.Instance.tutorialPanel.activeSelf);

		// Level 0 opens the tutorial panel, unlike level 1 above, and its close button must hide
		// it again.
		Play.ToGame();
		Assert.True(Play.Active("TutorialPanel"));
		Play.Tap("TutorialCloseButton", 1);
		Assert.False(GameHud.Instance.tutorialPanel.activeSelf);
	}

	[Fact]
	public void TheEngineButtonStartsTheGameAndTheAircraftsEngine()
	{
		Play.ToGame();
		PlayerCar car = PlayerCar.Instance;
		// A tap plus 0.1 s moves the state from Init to Game, frees the rigidbody and sets the
		// vertical axis to 1 and the emitter size to 1.
		Play.Tap("EngineButton", 0.1f);
		Assert.True(GameController.Instance.engineOn);
		Assert.Equal(GameHud.ParkingState.Game, GameHud.Instance.currentState);
		Assert.True(GameHud.Instance.alertColiders.activeSelf);
		Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Vertical"));
		Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
		Assert.Equal(1f, car.engineParticles[0].GetComponent<EllipsoidParticleEmitter>().maxSize);

		// The same button toggles: a second tap stops the engine, sets the emitter size to 0 and
		// the vertical axis to -1.
		Play.Tap("EngineButton", 0.1f);
		Assert.False(car.isEngineOn);
		Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Vertical"));
		Assert.Equal(0f, car.engineParticles[0].GetComponent<EllipsoidParticleEmitter>().maxSize);
	}

	[Fact]
	public void TheClockCountsDownAndTheStarsFollowTheTime()
	{
		Play.ToGame();
		// Two seconds after starting, levelTime holds about 2 elapsed seconds (with one frame of
		// slack each way) and the label has counted down by that much.
		Play.Tap("EngineButton", 2);
		Assert.InRange(GameHud.Instance.levelTime, 1.9f, 2.1f);
		Assert.StartsWith("00:58", GameHud.Instance.timeLabel.text);
		Host.Wait(0.5f);
		Assert.Equal(3, StarsShown());
		// Writing levelTime skips ahead, and each wait gives the HUD a frame to refresh; the
		// sample points give 3 stars early, 2 at 31 s and 1 at 46 s, and the exact thresholds
		// between them are not pinned here.
		GameHud.Instance.levelTime = 31;
		Host.Wait(0.5f);
		Assert.Equal(2, StarsShown());
		GameHud.Instance.levelTime = 46;
		Host.Wait(0.5f);
		Assert.Equal(1, StarsShown());
	}

	[Fact]
	public void CheckpointsLeadToTheParkingSpotAndTheWin()
	{
		Play.ToGame();
		Play.Tap("EngineButton", 1);
		ParkingSpot first = Level.parkingSpotArray[0];
		// 21 units short of the first spot along z is outside its trigger, so the spot index must
		// stay 0 until the car is on the spot.
		PlayerCar.Instance.transform.position = first.transform.position + new Vector3(0, 0, -21);
		Host.Wait(0.5f);
		Assert.Equal(0, Level.currentSpotIndex);
		// Reaching spot 0 advances currentSpotIndex to 1, hides that spot and moves focus to spot
		// 1.
		FlyTo(0);
		Assert.Equal(1, Level.currentSpotIndex);
		Assert.False(first.gameObject.activeSelf);
		Assert.True(Level.parkingSpotArray[1].focusGameObject.activeSelf);

		// The last spot wins the level, and the extra second lets the win run. Expected results: 3
		// stars for level 0, level (0, 1) unlocked, 4000 diamonds, the complete panel's texts and
		// a LevelWin event carrying the star count.
		FlyTo(1);
		Host.Wait(1);
		DataManager data = DataManager.Instance;
		Assert.Equal(3, data.persistentObject.starsLevels[0]);
		Assert.True(data.isLevelActive(0, 1));
		Assert.Equal(4000, data.persistentObject.diamonds);
		Assert.True(Play.Active("CompletePanel"));
		Assert.Equal("Mission 1", Play.Text("CompleteLevelLabel"));
		Assert.Equal("Target Time 00:30:00", Play.Text("CompleteTargetTime"));
		Assert.Equal(3, Play.LastEvent("LevelWin")["Stars"]);

		// Continue returns to the garage with the next level, index 1, selected.
		Play.Tap("CompleteContinueButton", 2);
		Assert.Equal(ScreenName.Garage, UserInterface.Instance.currentScreen);
		Assert.Equal(1, data.currentLevel);
	}

	[Fact]
	public void TheVeryLastLevelHasNoContinue()
	{
		// Pack 2, level 5 is treated as the final level; the loop visits every spot in order to
		// win it, and the complete panel must then offer no continue button.
		Play.ToGame(2, 5);
		Play.Tap("EngineButton", 1);
		for (int spot = 0; spot < Level.parkingSpotArray.Length; spot++)
			FlyTo(spot);
		Host.Wait(1);
		Assert.True(Play.Active("CompletePanel"));
		Assert.Equal("Mission 6", Play.Text("CompleteLevelLabel"));
		Assert.False(Play.Active("CompleteContinueButton"));
	}

	[Fact]
	public void APanelOverTheHudPausesAndItsButtonsLeave()
	{
		// Pause sets timeScale to 0, so levelTime does not move during a second of host time; Back
		// sets timeScale to 1 and returns to Game.
		Play.ToGame();
		Play.Tap("EngineButton", 1);
		Play.Tap("PauseButton", 0.5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GameHud.ParkingState.Pause, GameHud.Instance.currentState);
		float time = GameHud.Instance.levelTime;
		Host.Wait(1);
		Assert.Equal(time, GameHud.Instance.levelTime);
		Play.Tap("BackButton", 0.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameHud.ParkingState.Game, GameHud.Instance.currentState);

		// Restart reloads the game screen in Init with levelTime back at 0.
		Play.Tap("PauseButton", 0.5f);
		Play.Tap("RestartButton", 2);
		Assert.Equal(ScreenName.Game, UserInterface.Instance.currentScreen);
		Assert.Equal(GameHud.ParkingState.Init, GameHud.Instance.currentState);
		Assert.Equal(0f, GameHud.Instance.levelTime);

		// Each pause-menu exit is then tried in turn: Garage, then Levels (the title screen with
		// level select on top, from which the route back into a game is tapped by hand), then
		// Menu, which ends on the main menu panel.
		Play.Tap("PauseButton", 0.5f);
		Play.Tap("GarageButton", 2);
		Assert.Equal(ScreenName.Garage, UserInterface.Instance.currentScreen);
		Play.Tap("GaragePlayButton", 2);
		Play.Tap("PauseButton", 0.5f);
		Play.Tap("LevelsButton", 2);
		Assert.Equal(ScreenName.Titlescreen, UserInterface.Instance.currentScreen);
		Assert.Same(UserInterface.Instance.levelSelect, Play.Top);
		Play.Tap("BackButton", 1);
		Play.Tap("PlayButton", 1);
		Play.Tap("PacksTable/element00", 1);
		Play.Tap("LevelsTable/element00", 2);
		Play.Tap("GaragePlayButton", 2);
		Play.Tap("PauseButton", 0.5f);
		Play.Tap("MenuButton", 2);
		Assert.Same(Host.Find("MainMenuPanel"), Play.Top);
	}
}
