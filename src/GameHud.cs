/*
 * Runs one play session of a level. OnEnable resets the car, the timers and the panels, then loads
 * the level chosen in DataManager. Update advances a state machine: Init waits for startGame, Game
 * counts time and updates the level, Pause freezes time while another panel covers the HUD, and
 * End plays in slow motion behind the result panel. A failure goes through setContinueFailPanel,
 * and the player can pay diamonds or watch a rewarded video to reach continueLevelFromFail. A win
 * records the stars in DataManager and opens the complete panel. The navigation handlers restore
 * normal time before changing screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using DG.Tweening;

public class GameHud : CustomUnitySingleton<GameHud> {

	
	/// <summary>
	/// Seconds taken off the elapsed time when play resumes after a failure that was not a timeout.
	/// </summary>
	private const int BONUS_TIME = 10;
	
	public enum ParkingState {
		
		Pause,
		Init,
		Game,
		End
	}

	public GameObject hudPanel;

	public GameObject gameContainer;

	public GameObject hitContinuePanel;

	public GameObject tutorialPanel;

	public GameObject failPanel;

	public GameObject completePanel;

	public GameObject[] starsObjects;

	public Text timeLabel;

	public float slowMotionSpeed = 1f;

	public GameObject alertColiders;
	public GameObject AircraftCamera;

	internal int failReasonIndex;

	private bool tutorialShown = false;

	internal LevelClass currentLevel;

	internal float levelTime;

	/// <summary>
	/// Moves from Init to Game only through startGame; Update sets Pause and End, and the fail, win
	/// and abandon paths also set End.
	/// </summary>
	internal ParkingState currentState;

	internal int health;

	private int lastCurrentSpot;

	/// <summary>
	/// Set once the player continues after a failure; from then on the level can earn at most 2
	/// stars (see finalStars).
	/// </summary>
	private bool hasGameContinued;

	void OnEnable (){

		gameContainer.SetActive (true);
		PlayerCar.Instance.resetPosRot ();
		// Restores normal time, because the End state and collisions leave it at 0.2 speed.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;

		// Hides every child panel so that only the HUD base panel is shown when a new session
		// starts.
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}

		UserInterface.Instance.setPanelEnabled();
		UserInterface.Instance.setBasePanel(hudPanel);
		GameController.Instance.initialize ();
		hasGameContinued = false;

		health = DataManager.Instance.maxHealth;
		levelTime = 0f;

		currentState = ParkingState.Init;

		currentLevel = LevelContainer.Instance.currentLevel;
		print (currentLevel);
		print (DataManager.Instance.currentLevelNormal);

		LevelContainer.Instance.setActiveMap (currentLevel.mapObject);

		LevelContainer.Instance.setActiveLevel (DataManager.Instance.currentLevelNormal);

		// The map and the level are activated before the level is initialized.
		currentLevel.initialize ();

			foreach (GameObject item in starsObjects) {
				item.SetActive (false);
			}
		

		// The tutorial appears only on flat level 0, and only once while this component exists,
		// because tutorialShown is never cleared.
		if (!tutorialShown && DataManager.Instance.currentLevelNormal < 1) {

			tutorialPanel.SetActive (true);

			tutorialShown = true;
		}

        if (PersistentLocalSingleton<GlobalAdManager>.Instance.hasInterstitial()) {

            PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial(0, "game_start", null);

        }

        CustomUnitySingleton<GameHud>.Instance.ResetCamera();
    }

	void OnDisable(){

		if (gameContainer != null)
			gameContainer.SetActive (false);

		StopAllCoroutines ();

	}
	
	public void startGame(){
		currentState = ParkingState.Game;
		alertColiders.SetActive (true);
	}

	
	void Update () {

		// Shows a countdown to the final limit: with timeLevel[2] = 90 and 30 seconds played, it
		// reads 60 seconds.
		timeLabel.text = UtilParking.FormatSeconds (currentLevel.timeLevel [2] - levelTime);

		for (int i = 0; i < starsObjects.Length; i++) {

			Utils.setVisibleTween (starsObjects [i], i < finalStars);

		}

		// If any other panel replaces the HUD during play, time is frozen; the next check resumes
		// play when the HUD comes back.
		if (currentState == ParkingState.Game && !UserInterface.Instance.isPanelActive(hudPanel)) {
			
			Time.timeScale = 0f;

			currentState = ParkingState.Pause;

		}

		if (currentState == ParkingState.Pause && UserInterface.Instance.isPanelActive (hudPanel)) {

			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			currentState = ParkingState.Game;
		}

		// The clock stops while the level reports isParking. Reaching the final limit fails the
		// level with reason 1, "Time over!".
		if (currentState == ParkingState.Game && !currentLevel.isParking) {

			levelTime += Time.deltaTime;

			if (levelTime >= currentLevel.timeLevel [2]) {
				setContinueFailPanel (1);

			} 

		}

		if (currentState == ParkingState.End) {

			// This runs every frame in End. fixedDeltaTime is set to 0.002 so that physics keeps
			// stepping during the slow motion.
			Time.timeScale = 0.2f;
			Time.fixedDeltaTime = 0.002f;

		}

		if (currentState == ParkingState.Game)
			currentLevel.mUpdate ();

	}

	/// <summary>
	/// The reason becomes failReasonIndex, which FailPanel uses to pick its title. Setting End
	/// starts the slow motion. The interstitial ad and the fail panel are shown in the callback of
	/// the base-panel change.
	/// </summary>
	public void setContinueFailPanel(int reason){
		PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent ("LevelFail");
		failReasonIndex = reason;
		currentState = ParkingState.End;
        UserInterface.Instance.setNewBasePanel(null, delegate () {

            PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial("loose", null);

            UserInterface.Instance.setNewBasePanel(failPanel, null);
        });
		
	}


	public void clickAbandonLevel(){
		
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;

		currentState = ParkingState.End;
		PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent ("LevelAbandon");

        UserInterface.Instance.setNewBasePanel(null, delegate () {
            PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial("loose", null);

            Utils.playTween(failPanel, true, null, null);
		});
		
	}

	/// <summary>
	/// A continue costs 1000 diamonds. Without enough diamonds the store opens instead. The fail
	/// panel is hidden in both cases.
	/// </summary>
	public void clickContinueFor1(){
		
		if (DataManager.Instance.persistentObject.diamonds >= 1000) {
			
			DataManager.Instance.persistentObject.diamonds -= 1000;
			
			
			PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent ("LevelContinueWithCurrency");
			
			continueLevelFromFail();
			
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			
			UserInterface.Instance.setNewBasePanel(hudPanel, null);
			
			
		}else{
		
			UserInterface.Instance.goToPanel(UserInterface.Instance.storePanel);
		
			PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent ("LevelContinueWithCurrency_NoFunds");
		
		}

		failPanel.SetActive(false);
	}

	public void clickContinueForFree(){
		
		// The continue runs only inside the callback given to showVideoAds, for the
		// "rewardedVideo" placement.
		PersistentLocalSingleton<GlobalAdManager>.Instance.showVideoAds (delegate {
			continueLevelFromFail();
            PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent("LevelContinueFromLose", finalStars);
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
			UserInterface.Instance.setNewBasePanel(hudPanel,null);
			failPanel.SetActive (false);
		},"rewardedVideo");
	}

	private IEnumerator lookAtCheckpoint(){

		// The wait is in scaled time. After it, the car faces the current spot and physics is
		// turned back on.
		yield return new WaitForSeconds (0.1f);

		PlayerCar.Instance.transform.LookAt (LevelContainer.Instance.currentLevel.currentSpot.transform.position);

		PlayerCar.Instance.GetComponent<Rigidbody> ().isKinematic = false;

	}

	public void continueLevelFromFail(){
			
		
		// A timeout clears the clock. Other failures take off BONUS_TIME, but never below zero: 25
		// seconds becomes 15, and 7 becomes 0.
		if (failReasonIndex == 1)
			levelTime = 0;
		else
			levelTime = (levelTime >= BONUS_TIME ? levelTime -  BONUS_TIME : 0f);
			
		if (failReasonIndex == 0) {

			PlayerCar.Instance.GetComponent<AudioSource> ().Play ();
			// After a crash the car returns to the previous spot and is held kinematic until
			// lookAtCheckpoint releases it; FailPanel offers this continue only when the spot
			// index is above zero.
			LevelContainer.Instance.currentLevel.currentSpotIndex -= 1;
			
			PlayerCar.Instance.transform.position = LevelContainer.Instance.currentLevel.currentSpot.transform.position;
			PlayerCar.Instance.GetComponent<Rigidbody> ().isKinematic = true;
			
			StartCoroutine (lookAtCheckpoint ());
			
			
		}
		
		// Health refills and the state goes back to Game; hasGameContinued then limits later star
		// counts.
		health = DataManager.Instance.maxHealth;
		
		hasGameContinued = true;

		currentState = ParkingState.Game;

		Utils.playTween (failPanel, false, null, null);

		UserInterface.Instance.setNewBasePanel(hudPanel, null);
		
	}
	

	


	public void winGame(){

        PlayerCar.Instance.animRewind();

		PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent ("LevelWin", finalStars);
		currentState = ParkingState.End;
		// levelComplete receives finalStars while levelTime and hasGameContinued still hold this
		// run's values.
		DataManager.Instance.levelComplete (finalStars);
		SetReward ();

        UserInterface.Instance.setNewBasePanel(null, delegate () {

            PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial("win", null);
            Utils.playTween(completePanel, true, null, null);
        });
		
	}

	public void SetReward ()
	{
		// Adds a flat 4000 diamonds on every win. This is separate from DataManager.levelRewarded,
		// which pays only once per level.
		DataManager.Instance.persistentObject.diamonds += 4000;
	}

	/// <summary>
	/// Gives 3 stars below timeLevel[0] with no continue used, 2 below timeLevel[1], otherwise 1.
	/// With limits {30, 60, 90}: 20 seconds without a continue gives 3, 20 seconds after a continue
	/// gives 2, and 70 seconds gives 1.
	/// </summary>
	public int finalStars {
		
		get {
			return  (levelTime < currentLevel.timeLevel[0] && !hasGameContinued ? 
	             3 : (levelTime < currentLevel.timeLevel[1] ? 2 : 1));

		}

	}

	public void turnOffEngine(){
		
		// Forces the vertical input axis to full reverse.
		CrossPlatformInputManager.SetAxis ("Vertical", -1f);
		
	}


	public void hitCheckPoint(){

	}

	public void onPlayerCollision(){

		// Slow motion starts at once. setContinueFailPanel records reason 0 and also replaces the
		// base panel, before the tween of the fail panel is queued.
		Time.timeScale = 0.2f;
		Time.fixedDeltaTime = 0.002f;

		PlayerCar.Instance.isEngineOn = false;
		setContinueFailPanel (0);
        UserInterface.Instance.setNewBasePanel(null, delegate () {

            Utils.playTween(failPanel, true, null, delegate(GameObject a) {

            });
        });


	}

    public void restartClick() {
      
        PlayerCar.Instance.engineParticlesOff();
        // Time is restored before the Game screen reloads; OnEnable then resets the rest of the
        // session.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        turnOffEngine();
        PlayerCar.Instance.animRewind();
        UserInterface.Instance.changeScreen(ScreenName.Game, null, delegate () { });
    }



	public void clickContinueFromWin () {

		// Moves to the next level before the garage opens, so the next session starts from it.
		DataManager.Instance.setNextLevel();

		UserInterface.Instance.changeScreen (ScreenName.Garage, null, delegate () { });

    }

    
	
	public void levelClick(){
		
		currentState = ParkingState.Init;
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;

        UserInterface.Instance.changeScreen (ScreenName.Titlescreen,UserInterface.Instance.levelSelect, delegate () { });
		
	}

	public void menuClick(){
		
		currentState = ParkingState.Init;
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;

		UserInterface.Instance.changeScreen (ScreenName.Titlescreen, null, delegate () { });
		
	}

    public void garageClick () {

		currentState = ParkingState.Init;
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;

        UserInterface.Instance.changeScreen(ScreenName.Garage, null, delegate () { });

    }

    public void closeTutorial() {

        Utils.playTween(tutorialPanel, false, null, delegate (GameObject a) {
            tutorialPanel.SetActive(false);
        });

    }

    public void ResetCamera()
    {
        AircraftCamera.GetComponent<AutoCam>().resetCamera();
        AircraftCamera.GetComponent<AutoCam>().moveInstantCamera();
	}

}
