/*
 * Holds one level's ordered parking spots and the player's start point. initialize turns off the
 * engine, restarts at the first spot, restores time scale and puts the car back at the start.
 * mUpdate moves on to the next spot, or wins on the last one, once the car comes within
 * MAX_DISTANCE_CHECK. currentSpotIndex is the one piece of progress state, and currentSpot reads
 * from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelClass : MonoBehaviour
{
	const float MAX_DISTANCE_CHECK = 20f;

	public GameObject mapObject;
	public float[] timeLevel;
	public GameObject startPoint;
	public ParkingSpot[] parkingSpotArray;

	internal int currentSpotIndex = 0;
	internal bool isParking = false;


	private float winTimer = 0;

	public void initialize()
	{
		CustomUnitySingleton<GameHud>.Instance.turnOffEngine ();
		currentSpotIndex = 0;
		for (int i = 0; i < parkingSpotArray.Length; i++) 
		{
			// Only the first spot is focused; the rest get setFocus(false).
			parkingSpotArray[i].setFocus(i == 0);
		}
		
		Time.timeScale = 1;
		
		//player
		Transform t = startPoint.transform;
		CustomUnitySingleton<PlayerCar>.Instance.transform.position = t.position;
		CustomUnitySingleton<PlayerCar>.Instance.transform.eulerAngles = t.eulerAngles;
		CustomUnitySingleton<PlayerCar>.Instance.resetPosRot ();
		CustomUnitySingleton<PlayerCar>.Instance.animBool = false;
		CustomUnitySingleton<PlayerCar>.Instance.animRewind ();
		CustomUnitySingleton<GameHud>.Instance.ResetCamera ();
	}

	void Update()
	{
		
	}
		
	void OnDisable()
	{
		
	}

	public void mUpdate()
	{
		float distance = Vector3.Distance (CustomUnitySingleton<PlayerCar>.Instance.transform.position, currentSpot.transform.position);
		if (distance < MAX_DISTANCE_CHECK) 
		{
			// Winning on the last index means goNextSpot never moves currentSpotIndex past the
			// array's end along this path.
			if (currentSpotIndex == parkingSpotArray.Length - 1) 
			{
				game.winGame ();
			} 
			else 
			{
				goNextSpot();
				game.hitCheckPoint();
			}
		}
	}

	public void goNextSpot()
	{
		// The previous spot is captured before the index moves, because currentSpot is read from
		// the index. The tween's completion callback then hides that spot and not the new one.
		GameObject previousSpot = currentSpot.gameObject;
		Utils.playTween (previousSpot, false, null, delegate(GameObject a) 
		{
			previousSpot.SetActive(false);
		});
		currentSpotIndex++;
		currentSpot.setFocus (true);
	}

	public ParkingSpot currentSpot {
		get {
			return parkingSpotArray [currentSpotIndex];
		}
	}

	public GameHud game
	{
		get 
		{
			return CustomUnitySingleton<GameHud>.Instance;
		}
	}

}
