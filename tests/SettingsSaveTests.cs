/*
 * Checks that the settings panel writes sound and steering choices into the save and the audio
 * categories, that reset clears unlocks, stars and bought cars, and that saved values come back
 * after a restart. Saved reads the live persistent object each time, so after ToTitle(keepSave:
 * true) it shows what the new run loaded from the kept save folder. Pausing or quitting the host
 * before each restart is how values reach the next run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsSaveTests
{
	static PersistentObjectData Saved
	{
		get { return DataManager.Instance.persistentObject; }
	}

	[Fact]
	public void SettingsPanelSetsSoundControlsAndResetsProgress()
	{
		Play.ToTitle();
		Play.Tap("SettingsButton", 1);
		Assert.True(Play.Find("MusicToggle").GetComponent<Toggle>().isOn);
		// Toggling music off stores 0 in the save and in the Music category; toggling back gives
		// 1, and the ambience keeps playing.
		Play.Tap("MusicToggle");
		Assert.Equal(0f, Saved.musicVolume);
		Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
		Play.Tap("MusicToggle");
		Assert.Equal(1f, AudioController.GetCategoryVolume("Music"));
		Assert.True(AudioController.IsPlaying("AmbianceMusic1"));
		Play.Tap("SoundToggle");
		Assert.Equal(0f, AudioController.GetCategoryVolume("Sound"));
		Assert.False(CustomUnitySingletonPersistent<SoundManager>.Instance.soundEnabled);

		// Tilt control is stored as steerType 1 and the left position as steerPosition 0; the
		// slider writes its value straight into steerSensitivity.
		Play.Tap("TiltControlToggle");
		Assert.Equal(1, Saved.steerType);
		Play.Tap("LeftPositionToggle");
		Assert.Equal(0, Saved.steerPosition);
		Play.Find("SensitivitySlider").GetComponent<Slider>().value = 0.8f;
		Assert.Equal(0.8f, Saved.steerSensitivity);

		// Progress is set by hand so reset has something to clear in each of the three arrays.
		DataManager.Instance.unlockLevel(0, 3);
		Saved.starsLevels[3] = 2;
		Saved.boughtCars[4] = true;
		Play.Tap("ResetProgressButton");
		Assert.False(Saved.unlockLevels[3]);
		Assert.Equal(0, Saved.starsLevels[3]);
		Assert.False(Saved.boughtCars[4]);

		// Entering a game by the menus checks that the left position chosen above shows the left
		// controls and hides the right ones.
		Play.Tap("BackButton", 1);
		Play.Tap("PlayButton", 1);
		Play.Tap("PacksTable/element00", 1);
		Play.Tap("LevelsTable/element00", 2);
		Play.Tap("GaragePlayButton", 2);
		GameController controller = GameController.Instance;
		Assert.True(controller.leftControls[0].activeSelf);
		Assert.False(controller.rightControls[0].activeSelf);
	}

	[Fact]
	public void SoundManagerStartsFromTheSavedVolumesAndPausesAllSound()
	{
		Play.ToTitle();
		// Music is muted and the host paused before the restart; the new run then reads music
		// volume 0 while sound stays 1.
		Saved.musicVolume = 0;
		Host.Pause(true);
		Play.ToTitle(keepSave: true);
		SoundManager sound = CustomUnitySingletonPersistent<SoundManager>.Instance;
		Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
		Assert.Equal(1f, AudioController.GetCategoryVolume("Sound"));
		Assert.True(AudioController.IsPlaying("AmbianceMusic1"));

		// restoreMusic without a pause leaves a hand-set 0.5 alone; after pauseAllMusic it brings
		// the sound category back to 1, not 0.5, and music stays at its saved 0.
		AudioController.SetCategoryVolume("Sound", 0.5f);
		sound.restoreMusic();
		Assert.Equal(0.5f, AudioController.GetCategoryVolume("Sound"));
		sound.pauseAllMusic();
		Assert.Equal(0f, AudioController.GetCategoryVolume("Sound"));
		sound.restoreMusic();
		Assert.Equal(1f, AudioController.GetCategoryVolume("Sound"));
		Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));

		Play.Tap("PlayButton");
		Assert.True(AudioController.IsPlaying("Click"));
	}

	[Fact]
	public void ProgressAndSettingsOutliveARestart()
	{
		Play.ToGame();
		// Visiting every spot wins level 0, which gives the diamonds, stars and unlock checked
		// after the restart.
		Play.Tap("EngineButton", 1);
		LevelClass level = LevelContainer.Instance.currentLevel;
		foreach (ParkingSpot spot in level.parkingSpotArray)
		{
			PlayerCar.Instance.transform.position = spot.transform.position;
			Host.Wait(0.5f);
		}
		Saved.boughtCars[3] = true;
		Saved.steerSensitivity = 0.25f;
		Host.Pause(true);

		Play.ToTitle(keepSave: true);
		Assert.Equal(4000, Saved.diamonds);
		Assert.Equal(3, Saved.starsLevels[0]);
		Assert.True(Saved.unlockLevels[1]);
		Assert.True(Saved.boughtCars[3]);
		Assert.Equal(0.25f, Saved.steerSensitivity);

		// This second round restarts after Host.Quit instead of a pause; values changed just
		// before it must still be saved, and the diamonds label must show them.
		Saved.soundVolume = 0;
		Saved.diamonds = 10;
		Host.Quit();
		Play.ToTitle(keepSave: true);
		Assert.Equal(0f, Saved.soundVolume);
		Assert.Equal(10, Saved.diamonds);
		Assert.Equal("10", Play.Text("DiamondsLabel"));
	}
}
