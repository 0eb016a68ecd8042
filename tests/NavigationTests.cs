/*
 * Follows the start-up splash, panel stacking and screen switches through the UI manager and the
 * transition. Play.Start runs the splash scene, while ToTitle and ToGarage begin on later screens.
 * Play.Top names the panel currently in front.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class NavigationTests
{
	[Fact]
	public void SplashPlaysTheLogoThenLoadsTheGameBehindTheTransition()
	{
		Play.Start();
		Transition transition = TransitionManager.Instance.transition;
		Host.Wait(0.5f);
		Assert.True(transition.gameObject.activeSelf);
		HashSet<string> dots = new HashSet<string>();
		// Thirty single steps are enough to see the loading label cycle through its dot patterns.
		for (int i = 0; i < 30; i++)
		{
			Host.Step();
			dots.Add(transition.loadLabel.text);
		}
		Assert.Contains("Loading  ..", dots);
		Assert.Contains("Loading ...", dots);
		Host.Wait(4);
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
		Assert.True(LocalDataManager.Instance.isDataLoaded);
		Assert.False(transition.gameObject.activeSelf);
		Assert.Equal("MainMenuPanel", Play.Top.name);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheOtherSplashesMoveOnToTheNextScene(bool frames)
	{
		Play.Start();
		Preloader1 splash = Object.FindObjectOfType<Preloader1>();
		GameObject logo = splash.logo;
		GameObject canvas = splash.gameObject;
		// The scene's own splash component is removed at once, so that only the one added here
		// moves the scene on. After 1.2 s the splash scene is still active with no transition; by
		// 7.2 s the game scene is loaded.
		Object.DestroyImmediate(splash);
		if (frames)
		{
			FramesAnimationUI animation = logo.AddComponent<FramesAnimationUI>();
			animation.frames = new Sprite[] { new Sprite(), new Sprite(), new Sprite() };
			animation.frameTime = 0.5f;
			animation.image = logo.GetComponent<Image>();
			logo.SetActive(true);
			canvas.AddComponent<SimpleAnimationPreloader>().animationObject = animation;
		}
		else
		{
			canvas.AddComponent<PreloaderSimpleTween>().logo = logo;
		}
		Host.Wait(1.2f);
		Assert.Equal("Preloader", SceneManager.GetActiveScene().name);
		Assert.False(TransitionManager.Instance.transition.gameObject.activeSelf);
		Host.Wait(6);
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
		Assert.Equal("MainMenuPanel", Play.Top.name);
	}

	[Fact]
	public void PanelsOpenOverTheMenuAndBackGoesOneOrAllTheWay()
	{
		Play.ToTitle();
		UserInterface ui = UserInterface.Instance;
		Assert.True(ui.audioListener.enabled);
		Play.Tap("SettingsButton", 1);
		Assert.Equal("SettingsPanel", Play.Top.name);
		Assert.False(Play.Active("MainMenuPanel"));
		Play.Tap("BackButton", 1);
		Assert.Equal("MainMenuPanel", Play.Top.name);

		Play.Tap("PlayButton", 1);
		ui.goToPanel(ui.storePanel);
		Host.Wait(1);
		Assert.True(ui.isPanelActive(ui.storePanel));
		Assert.False(ui.isPanelActive(ui.levelSelect));
		// With exitAll set, tapping the store closes every panel back to the main menu, including
		// the level picker beneath it.
		ui.storePanel.AddComponent<BackPanelButton>().exitAll = true;
		Host.Tap(ui.storePanel);
		Host.Wait(1);
		Assert.Equal("MainMenuPanel", Play.Top.name);
		Assert.False(ui.storePanel.activeSelf);
		Assert.False(ui.levelSelect.activeSelf);
	}

	[Fact]
	public void ClickToScreenSwitchesBehindTheTransitionOrAtOnceWhenForced()
	{
		Play.ToGarage();
		UserInterface ui = UserInterface.Instance;
		Assert.Equal(ScreenName.Garage, ui.currentScreen);

		// 0.2 s after the tap, the transition is running and the screen is still Garage. Within 2
		// s the title screen is reached, with the level picker on top.
		Play.Tap("GarageBackButton", 0.2f);
		Assert.True(ui.transitionActive);
		Assert.Equal(ScreenName.Garage, ui.currentScreen);
		Host.Wait(2);
		Assert.False(ui.transitionActive);
		Assert.Equal(ScreenName.Titlescreen, ui.currentScreen);
		Assert.Equal(ui.levelSelect, Play.Top);
		Assert.False(ui.transitionAnim.gameObject.activeSelf);

		GameObject toGarage = new GameObject("ToGarage");
		toGarage.transform.SetParent(Play.Top.transform);
		toGarage.AddComponent<ClickToScreen>().screen = ScreenName.Garage;
		Host.Tap(toGarage);
		Host.Step();
		Assert.True(ui.transitionActive);
		// Forcing the transition to end switches to the garage at once and hides the transition.
		ui.transitionAnim.forceEndTransition();
		Assert.False(ui.transitionActive);
		Assert.Equal(ScreenName.Garage, ui.currentScreen);
		Assert.Equal("GarageMenuPanel", Play.Top.name);
		Assert.False(ui.transitionAnim.gameObject.activeSelf);
	}

	[Fact]
	public void ExitPanelQuitsTheGame()
	{
		Play.ToTitle();
		Play.Tap("QuitButton", 1);
		Play.Tap("ExitButton");
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void NewBasePanelHidesWhatIsShownRunsItsActionThenShowsItself()
	{
		Play.ToTitle();
		UserInterface ui = UserInterface.Instance;
		GameObject menu = Play.Top;
		ui.goToPanel(ui.storePanel);
		Host.Wait(1);
		bool ran = false;
		// The action runs while the new base panel is still hidden. Afterwards the store is
		// closed, and the level picker is shown and counted as active in place of the menu.
		ui.setNewBasePanel(ui.levelSelect, () =>
		{
			ran = true;
			Assert.False(ui.levelSelect.activeSelf);
		});
		Host.Wait(1);
		Assert.True(ran);
		Assert.False(ui.storePanel.activeSelf);
		Assert.True(ui.levelSelect.activeSelf);
		Assert.True(ui.isPanelActive(ui.levelSelect));
		Assert.False(ui.isPanelActive(menu));

		// A null panel and action leave the level picker hidden and inactive.
		ui.setNewBasePanel(null, null);
		Host.Wait(1);
		Assert.False(ui.levelSelect.activeSelf);
		Assert.False(ui.isPanelActive(ui.levelSelect));
	}
}
