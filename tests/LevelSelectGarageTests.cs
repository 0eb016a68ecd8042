/*
 * Walks the pack and level pickers and the garage through taps on named UI objects, checking their
 * locks, stars, prices and navigation. Stars and unlocks are set directly on DataManager before
 * the screens are opened. Tap waits give the panel animations time to finish.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectGarageTests
{
	static LevelButton Level(int index)
	{
		// The level buttons are the children element00 to element05 of LevelsTable.
		return Play.Find("LevelsTable/element0" + index).GetComponent<LevelButton>();
	}

	[Fact]
	public void PacksThenTheirLevelsLockedOrFreeWithStars()
	{
		Play.ToTitle();
		// Index 6 is pack 1, level 0 and index 7 is pack 1, level 1. Only level 1 is unlocked, so
		// level 0 shows as locked even though it has stars, and level 1 shows one of its stars
		// lit.
		DataManager.Instance.persistentObject.starsLevels[6] = 2;
		DataManager.Instance.unlockLevel(1, 1);
		DataManager.Instance.persistentObject.starsLevels[7] = 1;
		Play.Tap("PlayButton", 1);
		for (int i = 0; i < 3; i++)
			Assert.Equal("PACK 0" + (i + 1), Play.Find("PacksTable/element0" + i).GetComponent<PackButton>().title.text);
		Assert.False(Play.Active("LevelsObject"));

		Play.Tap("PacksTable/element01", 1);
		Assert.False(Play.Active("PacksObject"));
		Assert.Equal(1, DataManager.Instance.currentPack);
		Assert.False(Play.Active("LevelsTable/element06"));
		Assert.Equal("02", Level(1).title.text);
		Assert.True(Level(1).free[0].activeSelf);
		Assert.False(Level(0).free[0].activeSelf);
		Assert.True(Level(0).locked[0].activeSelf);
		Assert.False(Level(0).title.gameObject.activeSelf);
		Assert.True(Level(1).stars.elementsList[0].GetComponent<CustomToggleElements>().value);
		Assert.False(Level(1).stars.elementsList[1].GetComponent<CustomToggleElements>().value);

		// Tapping a locked level does nothing. Tapping the first level of pack 0 opens the garage
		// with level 0 chosen.
		Play.Tap("LevelsTable/element00", 1);
		Assert.Equal(ScreenName.Titlescreen, UserInterface.Instance.currentScreen);
		Play.Tap("LevelsBackButton", 1);
		Assert.True(Play.Active("PacksObject"));
		Assert.False(Play.Active("LevelsObject"));

		Play.Tap("PacksTable/element00", 1);
		Assert.Equal("01", Level(0).title.text);
		Play.Tap("LevelsTable/element00", 2);
		Assert.Equal(ScreenName.Garage, UserInterface.Instance.currentScreen);
		Assert.Equal(0, DataManager.Instance.currentLevel);
	}

	[Fact]
	public void ALockedLevelIsUnlockedByARewardedVideo()
	{
		Play.ToTitle();
		Play.Tap("PlayButton", 1);
		Play.Tap("PacksTable/element00", 1);
		Host.Step();
		// Only the first locked level, 1, offers the unlock button, and only once a video is
		// ready. Finishing the video unlocks it with 0 stars.
		Assert.False(Level(1).unlockButton.activeSelf);
		GoogleMobileAd.FillForTest(true);
		Host.Step();
		Assert.True(Level(1).unlockButton.activeSelf);
		Assert.False(Level(2).unlockButton.activeSelf);

		Play.Tap("LevelsTable/element01", 1);
		Assert.True(Play.Active("PacksObject"));
		Assert.False(DataManager.Instance.isLevelActive(0, 1));
		Assert.True(GoogleMobileAd.FinishVideoForTest());
		Assert.True(DataManager.Instance.isLevelActive(0, 1));
		Assert.Equal(0, DataManager.Instance.persistentObject.starsLevels[1]);
	}

	[Fact]
	public void GarageShowsOneCarMovesBetweenThemAndFillsTheBars()
	{
		Play.ToGarage();
		Garage garage = Garage.Instance;
		Assert.True(garage.carsArray[0].activeSelf);
		Assert.False(garage.carsArray[1].activeSelf);
		Assert.False(Play.Active("GarageLeftButton"));
		Host.Wait(1.1f);
		// After 1.1 s the speed bar has reached the car's speed divided by 25. Half a second after
		// switching cars, the handling bar is still moving; it has arrived 0.6 s later.
		Assert.Equal(garage.carsArray[0].GetComponent<CarSpecials>().speed / 25, garage.speedFill.transform.localScale.x, 3);

		Play.Tap("GarageRightButton", 0.5f);
		float handling = garage.carsArray[1].GetComponent<CarSpecials>().handling / 25;
		Assert.NotEqual(handling, garage.handlingFill.transform.localScale.x, 3);
		Host.Wait(0.6f);
		Assert.Equal(handling, garage.handlingFill.transform.localScale.x, 3);
		Assert.Equal(1, DataManager.Instance.currentCar);
		Assert.False(garage.carsArray[0].activeSelf);
		Assert.True(Play.Active("GarageLeftButton"));
		Assert.Equal("1000", garage.buyLabel.text);
		Assert.True(Play.Active("BuyButton"));
		Assert.False(Play.Active("GaragePlayButton"));

		// Twenty-four more taps go from car 1 to car 25, the last one. There the right button
		// hides, and the car shows as locked with neither buy nor play.
		for (int i = 1; i < 25; i++)
			Play.Tap("GarageRightButton");
		Assert.Equal(25, DataManager.Instance.currentCar);
		Assert.False(Play.Active("GarageRightButton"));
		Assert.True(garage.lockedCarPanel.activeSelf);
		Assert.False(Play.Active("BuyButton"));
		Assert.False(Play.Active("GaragePlayButton"));
	}

	[Fact]
	public void BuyingACarTakesItsPriceOrOpensTheStoreAndPlayFliesIt()
	{
		Play.ToGarage();
		Play.Tap("GarageRightButton");
		Play.Tap("GarageRightButton");
		// Car 2 costs 3000, so with the starting diamonds the store opens and nothing is bought.
		// With 3500 the purchase leaves 500 and logs the price.
		Play.Tap("BuyButton", 1);
		Assert.Same(UserInterface.Instance.storePanel, Play.Top);
		Assert.False(DataManager.Instance.persistentObject.boughtCars[2]);
		Play.Tap("BackButton", 1);

		DataManager.Instance.persistentObject.diamonds = 3500;
		Play.Tap("BuyButton");
		Assert.Equal(500, DataManager.Instance.persistentObject.diamonds);
		Assert.True(DataManager.Instance.persistentObject.boughtCars[2]);
		Assert.Equal(3000, Play.LastEvent("BuyNewSkin")["Value"]);
		Assert.False(Play.Active("BuyButton"));

		// Playing with car 2 bought starts the game with that skin shown on the player aircraft.
		Play.Tap("GaragePlayButton", 2);
		Assert.Equal(ScreenName.Game, UserInterface.Instance.currentScreen);
		PlayerCar car = PlayerCar.Instance;
		Assert.Same(car.cars[2], car.currentSkin);
		Assert.True(car.cars[2].gameObject.activeSelf);
		Assert.False(car.cars[0].gameObject.activeSelf);
	}
}
