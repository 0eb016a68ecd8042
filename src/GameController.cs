/*
 * Links the on-screen driving controls to game state. It makes the joysticks visible, wires each
 * engine button to one shared on/off flag, and starts the HUD's game once the engine is on during
 * Init. Joystick axis speeds follow the player car's drag. The stored steerPosition decides which
 * control set is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : CustomUnitySingleton<GameController>
{

	private const float STEER_MIN = 0.2f;
	private const float STEER_MAX = 1f;

	public GameObject[] leftControls;
	public GameObject[] rightControls;
	
	public GameObject[] joysticks;

	public GameObject[] engines;
	public bool engineOn = false;

	void OnEnable ()
	{
		foreach (GameObject joystick in joysticks) 
		{
			joystick.GetComponent<ETCJoystick> ().visible = true;
		}
	}

	void Start ()
	{
		mUpdate ();
		for (int i = 0; i < engines.Length; i++) 
		{
			// The loop variable is copied because the lambda would otherwise capture the one
			// shared i and see engines.Length after the loop.
			int index = i;
			engines[i].GetComponent<Button>().onClick.AddListener(() => { onEngineClick(index); });
		}
	}

	void onEngineClick(int index)
	{
		// Every button flips the same flag, but only the pressed button's toggle is updated.
		engineOn = !engineOn;
		engines[index].GetComponent<CustomToggleElements>().value = engineOn;
	}

	public void initialize()
	{
		Debug.Log ("asd");
		engineOn = false;
		foreach (GameObject engine in engines)
			engine.GetComponent<CustomToggleElements> ().value = false;
	}
	
	void OnDisable ()
	{
		
	}

	void FixedUpdate ()
	{
		if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Init && engineOn)
			CustomUnitySingleton<GameHud>.Instance.startGame ();

		// Drag below 0.05 sets both joystick axis speeds to zero; otherwise they become 100 and
		// 65.
		if (CustomUnitySingleton<PlayerCar>.Instance.GetComponent<Rigidbody> ().drag < 0.05) 
		{
			foreach (GameObject joystick in joysticks) 
			{
				joystick.GetComponent<ETCJoystick> ().axisX.speed = 0;
				joystick.GetComponent<ETCJoystick> ().axisY.speed = 0;
			}
		} 
		else 
		{
			foreach (GameObject joystick in joysticks) 
			{
				joystick.GetComponent<ETCJoystick> ().axisX.speed = 100;
				joystick.GetComponent<ETCJoystick> ().axisY.speed = 65;
			}
		}
	}

	public void mUpdate()
	{
	 	// steerPosition 0 shows the left set and 1 shows the right; any other value hides both.
	 	leftControls [0].SetActive (DataManager.Instance.persistentObject.steerPosition == 0);
		rightControls[0].SetActive (DataManager.Instance.persistentObject.steerPosition == 1);
	}
}
