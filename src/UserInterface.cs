using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screens, in the order of UserInterface.screens.
/// </summary>
public enum ScreenName {
	Titlescreen,
	Garage,
	Game
}

/// <summary>
/// Runs the menus: one screen at a time, changed under the cover of the transition animation, and
/// in it a base panel with a stack of panels opened over it. Only the panel on top is shown; panels
/// fade in and out on unscaled time, and a faded-out panel is deactivated.
/// </summary>
public class UserInterface : CustomUnitySingleton<UserInterface> {

	public GameObject[] screens;
	public TransitionAnim transitionAnim;
	public AudioListener audioListener;
	public GameObject storePanel;
	public GameObject levelSelect;
	public ScreenName startScreen = ScreenName.Titlescreen;

	/// <summary>
	/// True from changeScreen until the new screen is shown.
	/// </summary>
	internal bool transitionActive;

	public ScreenName currentScreen { get; private set; }

	private ScreenName nextScreen;
	private GameObject nextFirstPanel;
	private Action onScreenShown;
	private bool screenSwitched;
	private int screenChanges;

	private GameObject basePanel;
	private readonly List<GameObject> panelStack = new List<GameObject>();

	// A base panel change waiting for the shown panel to fade out.
	private object pendingChange;
	private GameObject pendingBase;
	private Action pendingThen;

	/// <summary>
	/// The panel on top: the last one opened, or the base panel when none is open.
	/// </summary>
	public GameObject currentPanel {
		get { return panelStack.Count > 0 ? panelStack[panelStack.Count - 1] : basePanel; }
	}

	protected override void Start() {
		currentScreen = startScreen;

		// The others are hidden first, so that the start screen is enabled last.
		for (int i = 0; i < screens.Length; i++) {
			if (i != (int)startScreen) {
				screens[i].SetActive(false);
			}
		}
		screens[(int)startScreen].SetActive(true);
	}

	/// <summary>
	/// Covers the UI with the transition, then shows the new screen (afresh if it is the same one),
	/// opens firstPanel when given, uncovers and calls onEnd. Ignored while another change runs.
	/// </summary>
	public void changeScreen(ScreenName screen, GameObject firstPanel = null, Action onEnd = null) {
		if (transitionActive) {
			return;
		}

		transitionActive = true;
		screenSwitched = false;
		nextScreen = screen;
		nextFirstPanel = firstPanel;
		onScreenShown = onEnd;
		int change = ++screenChanges;

		transitionAnim.startTransition(() => {
			// A forced end has already done this change.
			if (change != screenChanges || !transitionActive) return;

			switchScreen();
			transitionAnim.endTransitionAnim();
			endTransition();
		});
	}

	/// <summary>
	/// Ends the running screen change at once (TransitionAnim.forceEndTransition): the new screen
	/// is shown if it was not yet, and onEnd is called.
	/// </summary>
	public void endTransition() {
		if (!transitionActive) return;

		if (!screenSwitched) {
			switchScreen();
		}
		transitionActive = false;

		if (onScreenShown != null) {
			onScreenShown();
		}
	}

	private void switchScreen() {
		screenSwitched = true;

		foreach (GameObject screen in screens) {
			screen.SetActive(false);
		}

		currentScreen = nextScreen;
		screens[(int)nextScreen].SetActive(true);

		if (nextFirstPanel != null) {
			goToPanel(nextFirstPanel);
		}
	}

	/// <summary>
	/// Called by a screen when it is shown, before it sets its base panel: the panels shown before
	/// are hidden at once and forgotten.
	/// </summary>
	public void setPanelEnabled() {
		pendingChange = null;

		foreach (GameObject panel in panelStack) {
			Utils.setVisible(panel, false);
		}
		Utils.setVisible(basePanel, false);

		panelStack.Clear();
		basePanel = null;
	}

	/// <summary>
	/// Makes panel the base panel with no panel over it: it is shown and the one shown before fades out.
	/// </summary>
	public void setBasePanel(GameObject panel) {
		pendingChange = null;

		GameObject shown = replaceBase(panel);
		if (shown != panel) {
			hidePanel(shown);
		}
		showPanel(panel);
	}

	/// <summary>
	/// Replaces the base panel (closing every panel over it): the panel shown fades out, then then
	/// runs, then panel (if not null) is shown. A call made while a fade-out is waiting joins it:
	/// its then runs after the earlier ones, and its panel becomes the base.
	/// </summary>
	public void setNewBasePanel(GameObject panel, Action then) {
		GameObject shown = replaceBase(panel);
		pendingBase = panel;
		pendingThen = pendingChange == null ? then : pendingThen + then;

		if (shown != null && shown != panel && Utils.isShown(shown)) {
			hidePanel(shown);

			if (pendingChange == null) {
				object change = pendingChange = new object();
				// The wait does not depend on the panel's own fade, which another call may replace.
				UnScaledTime.Instance.setDelay(Utils.TWEEN_DURATION, () => {
					if (pendingChange == change) finishBaseChange();
				});
			}
		} else if (pendingChange == null) {
			finishBaseChange();
		}
	}

	private void finishBaseChange() {
		GameObject panel = pendingBase;
		Action then = pendingThen;
		pendingChange = null;

		if (then != null) {
			then();
		}

		// Shown unless the then has changed the base.
		if (panel == basePanel && panelStack.Count == 0) {
			showPanel(panel);
		}
	}

	/// <summary>
	/// Empties the stack and sets the base; returns the panel that was on top. The panels under it
	/// are hidden at once.
	/// </summary>
	private GameObject replaceBase(GameObject panel) {
		GameObject shown = currentPanel;

		panelStack.Add(basePanel);
		foreach (GameObject old in panelStack) {
			if (old != shown && old != panel) {
				Utils.setVisible(old, false);
			}
		}

		panelStack.Clear();
		basePanel = panel;
		return shown;
	}

	/// <summary>
	/// Opens panel over the current one, which fades out. A panel already open is gone back to.
	/// </summary>
	public void goToPanel(GameObject panel) {
		if (panel == basePanel || panelStack.Contains(panel)) {
			backToPanel(panel);
			return;
		}

		GameObject previous = currentPanel;
		panelStack.Add(panel);

		hidePanel(previous);
		showPanel(panel);
	}

	/// <summary>
	/// Closes the panel on top (null), or every panel over panel.
	/// </summary>
	public void backToPanel(GameObject panel) {
		closePanelsFrom(panel == null ? panelStack.Count - 1 : panelStack.IndexOf(panel) + 1);
	}

	public void backToStart() {
		closePanelsFrom(0);
	}

	/// <summary>
	/// True when panel is the one on top.
	/// </summary>
	public bool isPanelActive(GameObject panel) {
		return panel != null && panel == currentPanel;
	}

	/// <summary>
	/// Removes the stack from index up: the top one fades out, the others are hidden at once, and
	/// the new top is shown.
	/// </summary>
	private void closePanelsFrom(int index) {
		if (index < 0) return;

		GameObject top = currentPanel;
		for (int i = index; i < panelStack.Count - 1; i++) {
			Utils.setVisible(panelStack[i], false);
		}
		panelStack.RemoveRange(index, panelStack.Count - index);

		if (top != currentPanel) {
			hidePanel(top);
		}
		showPanel(currentPanel);
	}

	private void showPanel(GameObject panel) {
		if (panel != null && !Utils.isShown(panel)) {
			Utils.playTween(panel, true);
		}
	}

	/// <summary>
	/// Fades the panel out, then deactivates it unless it has become the top one meanwhile.
	/// </summary>
	private void hidePanel(GameObject panel) {
		if (panel == null || !panel.activeSelf) return;

		Utils.playTween(panel, false, null, a => {
			if (a != currentPanel) {
				a.SetActive(false);
			}
		});
	}
}
