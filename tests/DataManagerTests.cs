/*
 * Checks DataManager's level progress against its stored star array. The indexes used point to six
 * levels per pack and three packs.
 */
using Xunit;

public class DataManagerTests
{
	[Fact]
	public void FinishingALevelKeepsTheBestStarsAndUnlocksTheNext()
	{
		Play.Start();
		DataManager data = DataManager.Instance;
		data.currentPack = 1;
		data.currentLevel = 2;
		data.unlockLevel(1, 2);
		data.levelComplete(3);
		data.levelComplete(1);
		Assert.Equal(3, data.persistentObject.starsLevels[8]);
		Assert.True(data.isLevelActive(1, 3));
		Assert.False(data.isLevelActive(1, 4));
		Assert.Equal(3m, data.totalStars);
	}

	[Fact]
	public void NextLevelCrossesIntoTheNextPackAndStopsAtTheLast()
	{
		Play.Start();
		DataManager data = DataManager.Instance;
		data.currentPack = 0;
		data.currentLevel = 5;
		data.setNextLevel();
		Assert.Equal((1, 0), (data.currentPack, data.currentLevel));
		data.currentPack = 2;
		data.currentLevel = 5;
		Assert.True(data.isLastLevel);
		data.setNextLevel();
		Assert.Equal((2, 5), (data.currentPack, data.currentLevel));
	}
}
