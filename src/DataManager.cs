/*
 * Holds the player's place in the game (pack, level within pack, selected car) and reads and
 * writes level progress, stars and diamonds in the saved PersistentObjectData. Levels are
 * addressed either by pack and level (3 packs of 6) or by a flat index, pack*6+level. GameHud
 * calls levelComplete and setNextLevel after a win, and Garage reads and writes currentCar.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataManager : BaseDataManager {
	public const int globalMaxPacks = 3;
	public const int levelsPerPack = 6;
	public const int globablTotalLevels = 18;

	public static DataManager Instance {
		get {
			return (DataManager)_instance;
		}
	}

	internal int currentPack;

	internal int currentLevel;

	internal int currentCar;

	internal int defaultScreen = -1;

	public readonly int[] rewardValues = new int[]{ 4000, 6000, 7500 };

	internal List<System.Object> sceneParams = new List<object>();

	public int maxPacks { get { return globalMaxPacks; } }

	/// <summary>
	/// 3 packs times 6 levels gives 18, the number of flat level indexes 0..17.
	/// </summary>
	public int totalLevels { get { return maxPacks * levelsPerPack; } }

	public PersistentObjectData persistentObject {
		get { return base.persistentObject as PersistentObjectData; }
	}

	public int maxHealth {
		get { return 3; }
	}

	/// <summary>
	/// Flat index across packs; for example, pack 1 and level 2 give 2+6*1 = 8.
	/// </summary>
	public int currentLevelNormal {
		get { return currentLevel + levelsPerPack*currentPack; }
	}

    internal int crosspromotionGameIndex;

    internal bool isMenuActive;

    internal bool isMoreGamesActive;

    /// <summary>
    /// Adds stars only for unlocked levels, so stars left on a locked entry are not counted; the
    /// int total is widened to decimal on return.
    /// </summary>
    public decimal totalStars {
		get {

			int stars = 0;

			for (int i = 0; i < totalLevels; i++) {

				if (persistentObject.unlockLevels [i])
					stars += persistentObject.starsLevels [i];
			}

			return stars;

		}

	}


	public void resetProgress(){
		persistentObject.resetProgress ();
	}

	/// <summary>
	/// Keeps the best star count ever earned: a replay with fewer stars does not lower it. It then
	/// unlocks the next flat index; the save arrays hold 19 entries, so finishing flat level 17
	/// writes index 18.
	/// </summary>
	public void levelComplete(int place){

		persistentObject.starsLevels[currentLevelNormal] =  Mathf.Max(place,persistentObject.starsLevels[currentLevelNormal]);

		persistentObject.unlockLevels[currentLevelNormal + 1] = true;

	}


	/// <summary>
	/// Moves to the next level, crossing packs at the end of a pack. Pack 0 level 5 becomes pack 1
	/// level 0, and level 3 becomes 4. At pack 2 level 5, neither branch applies, so nothing
	/// changes.
	/// </summary>
	public void setNextLevel(){

		if (currentPack < maxPacks - 1 && currentLevel == (levelsPerPack-1) ) {
			
			currentPack++;
			currentLevel = 0;

		}
		else if( currentLevel < (levelsPerPack-1) ){
			currentLevel++;
		}

	}

	public bool isPackActive(int pack){
		return pack < maxPacks;
	}

	/// <summary>
	/// Flat level 0 counts as active even when its unlock flag is false, which is how resetProgress
	/// leaves it.
	/// </summary>
	public bool isLevelActive(int pack, int level){

		if (pack == 0 && level == 0)
			return true;

		return (persistentObject.unlockLevels[(pack*levelsPerPack)+ level]);
	}

	/// <summary>
	/// Starts from the highest pack and, within the first pack that passes isPackActive, picks the
	/// highest active level. The outer break stops the search after that pack.
	/// </summary>
	public void setLastLevel(){

		for (int i = maxPacks-1; i >= 0; i--) {

			if (isPackActive (i)) {

				for (int j = (levelsPerPack-1); j >= 0; j--) {

					if (isLevelActive (i, j)) {

						currentPack = i;
						currentLevel = j;
						break;

					}

				}

				break;
			}

		}

	}

	/// <summary>
	/// The persisted flag means the spender analytics event is sent only on the first purchase ever
	/// made.
	/// </summary>
	public void onPurchase(){

		if (persistentObject.analyticsUserType == false) {

			persistentObject.analyticsUserType = true;
			PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit ("Spender", new Dictionary<string, object>() { {"Spender" , 1} });

		}
			


	}

	public int getLevelNormal(int i){

		return currentPack * levelsPerPack + i;

	}

	public bool isLastLevel{

		get {
			return currentLevel == (levelsPerPack-1) && currentPack == (maxPacks -1);
		}

	}

	/// <summary>
	/// Pays the pack's value from rewardValues at most once per level, since isRewardChecked
	/// persists. A level in pack 2 pays 7500.
	/// </summary>
	public void levelRewarded(){
		
		if (!persistentObject.isRewardChecked [currentLevelNormal]) {
			persistentObject.isRewardChecked [currentLevelNormal] = true;
			persistentObject.diamonds += rewardValues [currentPack];
		}
	}

	/// <summary>
	/// Sets the level's stars to zero as well as unlocking it.
	/// </summary>
	public void unlockLevel(int pack, int level){

		persistentObject.starsLevels [pack * levelsPerPack+level] = 0;
		persistentObject.unlockLevels [pack * levelsPerPack+level] = true;

	}

	public void unlockAllLevels(){


		for (int i = 0; i < totalLevels; i++) {

			persistentObject.unlockLevels [i] = true;

		}

	}
	



}
