/*
 * Saved player data: control settings, bought cars, and per-level unlock flags, star counts and
 * reward flags. resetProgress replaces the unlock, star and car arrays; it leaves the reward
 * flags, diamonds and settings as they are.
 */
using UnityEngine;

[System.Serializable]
public class PersistentObjectData: PersistentObjectBaseData{

	public int steerType = 0;
	public bool cameraType = false;

	public bool[] boughtCars = new bool[30];

    /// <summary>
    /// 19 entries cover the 18 flat level indexes plus index 18, which DataManager.levelComplete
    /// sets after the last level.
    /// </summary>
    public bool[] unlockLevels = new bool[19];

    public int[] starsLevels = new int[19];

    public bool[] isRewardChecked = new bool[19];

    public int steerPosition = 1;

    public float steerSensitivity = 0.5f;

    public bool showCompleteTutorial = true;


    public PersistentObjectData(){
	}

	public void resetProgress(){

        unlockLevels = new bool[19];

        starsLevels = new int[19];

        boughtCars = new bool[30];


    }


}
