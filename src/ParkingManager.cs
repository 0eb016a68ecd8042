/*
 * Keeps an arrow floating above the player car that points at the current level's active parking
 * spot. It is hidden once the car is within 5 units.
 */
using UnityEngine;

public class ParkingManager : MonoBehaviour 
{
	public GameObject playerCar;
	public GameObject arrowCarPrefab;
	private GameObject arrowCar;
	private Vector3 ARROW_OFFSET = new Vector3(0f, 9f, 0f);

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		updateArrow ();
	}

	private void updateArrow()
	{
		if (arrowCar != null) 
		{
			arrowCar.SetActive(Vector3.Distance(playerCar.transform.position, CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position) > 5f);
			arrowCar.transform.position = playerCar.transform.position + ARROW_OFFSET;
			// The target's height is replaced with the arrow's own height, so the arrow turns only
			// around the vertical axis.
			arrowCar.transform.LookAt (new Vector3 (CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position.x, 
			                                                  arrowCar.transform.position.y, 
			                                                  CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position.z));
		} 
		else if (arrowCarPrefab != null) 
		{
			// The arrow is created lazily. Positioning starts on the next Update, and nothing is
			// done while the prefab is unset.
			arrowCar = Instantiate(arrowCarPrefab);
		}
	}
}
