/*
 * Drives the ways a level ends in failure and the ways to continue, through the game HUD.
 * Play.ToGame and a tap on "EngineButton" start a flight, Host.Collide supplies impacts, and
 * Play.Events counts analytics events. Continue tests need PastTheFirstSpot so that there is a
 * checkpoint to return to. Waits of one second let the slowed-down fail sequence reach its panel.
 */
using UnityEngine;
using Xunit;

public class FailTests
{
	static LevelClass Level
	{
		get { return LevelContainer.Instance.currentLevel; }
	}

	static GameObject Ground
	{
		get { return Host.Find("Ground"); }
	}

	/// <summary>In the game past the first spot, as a crash there can be continued.</summary>
	static void PastTheFirstSpot()
	{
		Play.ToGame(0, 1);
		Play.Tap("EngineButton", 1);
		PlayerCar.Instance.transform.position = Level.parkingSpotArray[0].transform.position;
		Host.Wait(1);
		Assert.Equal(1, Level.currentSpotIndex);
	}

	[Fact]
	public void AHitFasterThanTwoCrashesTheAircraft()
	{
		Play.ToGame();
		Play.Tap("EngineButton", 1);
		// A hit at speed 2 is survived, while 5 crashes the aircraft. A crash slows time to 0.2
		// and opens the fail panel a second later with the crash title and the level's target
		// time.
		Host.Collide(PlayerCar.Instance.gameObject, Ground, 2);
		Host.Wait(0.5f);
		Assert.Equal(GameHud.ParkingState.Game, GameHud.Instance.currentState);

		Host.Collide(PlayerCar.Instance.gameObject, Ground, 5);
		Assert.Equal(0.2f, Time.timeScale);
		Host.Wait(1);
		Assert.True(Play.Active("FailPanel"));
		Assert.Equal("You crashed!", Play.Text("FailTitle"));
		Assert.Equal("Target time: 00:30:00", Play.Text("FailTargetTime"));
		Assert.Equal(1, Play.Events("LevelFail"));
	}

	[Fact]
	public void ADroppedPackageTimeOverAndAbandonFailTheLevel()
	{
		Play.ToGame();
		Play.Tap("EngineButton", 1);
		GameObject package = new GameObject("Package");
		package.AddComponent<BoxCollider>();
		package.AddComponent<FrailPackage>();
		// Hits against the aircraft or against another package leave the game running. Only the
		// ground breaks the package. A second ground hit, after the state is forced back to Game,
		// adds no second LevelFail event.
		Host.Collide(package, PlayerCar.Instance.gameObject, 9);
		Host.Collide(package, new GameObject("Other package", typeof(BoxCollider), typeof(FrailPackage)), 9);
		Assert.Equal(GameHud.ParkingState.Game, GameHud.Instance.currentState);
		Host.Collide(package, Ground, 9);
		Host.Wait(1);
		Assert.Equal("Cargo Dropped!", Play.Text("FailTitle"));
		GameHud.Instance.currentState = GameHud.ParkingState.Game;
		Host.Collide(package, Ground, 9);
		Assert.Equal(1, Play.Events("LevelFail"));

		Play.ToGame();
		Play.Tap("EngineButton", 1);
		// Starting at 59.5 s, a 1.5 s wait runs the level out of time.
		GameHud.Instance.levelTime = 59.5f;
		Host.Wait(1.5f);
		Assert.Equal("Time over!", Play.Text("FailTitle"));
		Assert.Equal(1, Play.Events("LevelFail"));

		Play.ToGame();
		Play.Tap("EngineButton", 1);
		Play.Tap("AbandonButton", 1);
		Assert.True(Play.Active("FailPanel"));
		Assert.Equal(1, Play.Events("LevelAbandon"));
	}

	[Fact]
	public void ContinuingFor1000DiamondsPutsTheAircraftBackOrOpensTheStore()
	{
		PastTheFirstSpot();
		// With 2500 diamonds, continuing costs 1000. The aircraft is put back on spot 0 at normal
		// speed, its level time is brought down from 25 to the 15–16 range, and it keeps 2 stars.
		DataManager.Instance.persistentObject.diamonds = 2500;
		GameHud hud = GameHud.Instance;
		hud.levelTime = 25;
		Host.Collide(PlayerCar.Instance.gameObject, Ground, 5);
		Host.Wait(1);
		hud.clickContinueFor1();
		Host.Wait(1);
		Assert.Equal(1500, DataManager.Instance.persistentObject.diamonds);
		Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Level.parkingSpotArray[0].transform.position, PlayerCar.Instance.transform.position);
		Assert.InRange(hud.levelTime, 15, 16);
		Assert.Equal(2, hud.finalStars);
		Assert.True(Play.Active("HudPanel"));

		// After a time-over failure, continuing resets the level time to about 0.
		hud.levelTime = 70;
		Host.Wait(1);
		Assert.Equal("Time over!", Play.Text("FailTitle"));
		hud.clickContinueFor1();
		Host.Wait(1);
		Assert.InRange(hud.levelTime, 0, 1.1f);
		Assert.Equal(GameHud.ParkingState.Game, hud.currentState);

		// With only 500 diamonds left, continuing opens the store instead, charges nothing and
		// logs the no-funds event.
		Host.Collide(PlayerCar.Instance.gameObject, Ground, 5);
		Host.Wait(1);
		hud.clickContinueFor1();
		Host.Wait(1);
		Assert.Same(UserInterface.Instance.storePanel, Play.Top);
		Assert.Equal(500, DataManager.Instance.persistentObject.diamonds);
		Assert.Equal(1, Play.Events("LevelContinueWithCurrency_NoFunds"));
	}

	[Fact]
	public void AFreeContinueNeedsAVideoAndASpotPastTheFirst()
	{
		Play.ToGame();
		// A video is ready, but a crash before any spot is passed shows no free continue. After
		// PastTheFirstSpot reloads, a fresh fill is needed before the button appears. The game
		// stays in End until the video finishes, then resumes at spot 0.
		GoogleMobileAd.FillForTest(true);
		Play.Tap("EngineButton", 1);
		Host.Collide(PlayerCar.Instance.gameObject, Ground, 5);
		Host.Wait(1);
		Assert.False(Play.Active("ContinueFreeButton"));

		PastTheFirstSpot();
		Host.Collide(PlayerCar.Instance.gameObject, Ground, 5);
		Host.Wait(1);
		Assert.False(Play.Active("ContinueFreeButton"));
		GoogleMobileAd.FillForTest(true);
		Host.Step();
		Play.Tap("ContinueFreeButton", 0.5f);
		Assert.Equal(GameHud.ParkingState.End, GameHud.Instance.currentState);
		Assert.True(GoogleMobileAd.FinishVideoForTest());
		Host.Wait(1);
		Assert.Equal(GameHud.ParkingState.Game, GameHud.Instance.currentState);
		Assert.Equal(Level.parkingSpotArray[0].transform.position, PlayerCar.Instance.transform.position);
		Assert.False(Play.Active("FailPanel"));
		Assert.Equal(1, Play.Events("LevelContinueFromLose"));
	}

	[Fact]
	public void HitContinuePanelPausesTheGameWhileShown()
	{
		Play.ToGame();
		GameHud hud = GameHud.Instance;
		// Reason 1 titles the panel "Time over". The game is paused while the panel is shown and
		// resumes at full speed when it is hidden. The ads button appears only once a video is
		// ready.
		hud.failReasonIndex = 1;
		hud.hitContinuePanel.SetActive(true);
		Host.Step();
		Assert.Equal("Time over", hud.hitContinuePanel.GetComponent<HitContinuePanel>().titleLabel.text);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Play.Active("HitContinueAdsButton"));
		GoogleMobileAd.FillForTest(true);
		Host.Step();
		Assert.True(Play.Active("HitContinueAdsButton"));
		hud.hitContinuePanel.SetActive(false);
		Assert.Equal(1f, Time.timeScale);
	}
}
