using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The screens, in the order of UserInterface.screens.
/// </summary>
public enum ScreenName {
	Titlescreen,
	Garage,
	Game
}

/// <summary>
/// Runs the menus: one screen at a time (screens change under the cover of the transition
/// animation) and, inside the screen, a base panel with a stack of panels opened over it. Only the
/// panel on top is shown; opening a panel hides the one below, going back shows it again. Panels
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

	private ScreenName _currentScreen;

	public ScreenName currentScreen {
		get { return _currentScreen; }
	}

	/// <summary>
	/// A screen change waiting for the transition to cover the old screen.
	/// </summary>
	private class ScreenChange {
		public ScreenName screen;
		public GameObject firstPanel;
		public Action onEnd;
		public bool switched;
		public bool finished;
	}

	/// <summary>
	/// A change of base panel waiting for the shown panel to fade out.
	/// </summary>
	private class BaseChange {
		public GameObject panel;
		public int version;
		public readonly List<Action> thenActions = new List<Action>();
	}

	private ScreenChange currentChange;

	private BaseChange pendingBaseChange;

	private GameObject basePanel;

	private readonly List<GameObject> panelStack = new List<GameObject>();

	/// <summary>
	/// Goes up on every change of the base panel.
	/// </summary>
	private int baseVersion;

	/// <summary>
	/// The panel on top: the last one opened, or the base panel when none is open.
	/// </summary>
	public GameObject currentPanel {
		get { return panelStack.Count > 0 ? panelStack[panelStack.Count - 1] : basePanel; }
	}

	protected override void Start() {
		base.Start();

		_currentScreen = startScreen;

		if (screens == null) return;

		// The others are hidden first, so that the start screen is enabled last.
		for (int i = 0; i < screens.Length; i++) {
			if (screens[i] != null && i != (int)startScreen) {
				screens[i].SetActive(false);
			}
		}

		GameObject start = getScreen(startScreen);
		if (start != null) {
			start.SetActive(true);
		}
	}

	#region SCREENS

	/// <summary>
	/// Covers the UI with the transition, then hides the current screen and shows the new one
	/// (again, if it is the same: it starts afresh), opens firstPanel over its base panel when
	/// given, uncovers and calls onEnd. Ignored while another change runs.
	/// </summary>
	public void changeScreen(ScreenName screen, GameObject firstPanel = null, Action onEnd = null) {
		if (transitionActive) {
			Debug.LogWarning("UserInterface: a screen change is already running, " + screen + " ignored");
			return;
		}

		ScreenChange change = new ScreenChange {
			screen = screen,
			firstPanel = firstPanel,
			onEnd = onEnd
		};

		currentChange = change;
		transitionActive = true;

		if (transitionAnim != null) {
			transitionAnim.startTransition(() => onTransitionCovered(change));
		} else {
			switchScreen(change);
			finishChange(change);
		}
	}

	private void onTransitionCovered(ScreenChange change) {
		// A forced end has already done this change.
		if (change.finished || change != currentChange) return;

		switchScreen(change);

		if (transitionAnim != null) {
			transitionAnim.endTransitionAnim();
		}

		finishChange(change);
	}

	/// <summary>
	/// Ends the running screen change at once (TransitionAnim.forceEndTransition, which has hidden
	/// the animation): the new screen is shown if it was not yet, and onEnd is called.
	/// </summary>
	public void endTransition() {
		ScreenChange change = currentChange;

		if (change == null || change.finished) {
			transitionActive = false;
			return;
		}

		if (!change.switched) {
			switchScreen(change);
		}

		finishChange(change);
	}

	private void finishChange(ScreenChange change) {
		change.finished = true;
		if (currentChange == change) {
			currentChange = null;
		}
		transitionActive = false;

		if (change.onEnd != null) {
			change.onEnd();
		}
	}

	private void switchScreen(ScreenChange change) {
		change.switched = true;

		ScreenName previous = _currentScreen;
		GameObject next = getScreen(change.screen);

		if (screens != null) {
			for (int i = 0; i < screens.Length; i++) {
				if (screens[i] == null || !screens[i].activeSelf) continue;

				// The same screen is hidden too, so that showing it starts it again.
				if (i != (int)change.screen || change.screen == previous) {
					screens[i].SetActive(false);
				}
			}
		}

		_currentScreen = change.screen;

		// The menus listen through the UI's listener; the game has its own.
		if (audioListener != null) {
			audioListener.enabled = change.screen != ScreenName.Game;
		}

		if (next != null) {
			next.SetActive(true);
		}

		if (change.firstPanel != null) {
			goToPanel(change.firstPanel);
		}
	}

	private GameObject getScreen(ScreenName screen) {
		int index = (int)screen;
		return screens != null && index >= 0 && index < screens.Length ? screens[index] : null;
	}

	#endregion

	#region PANELS

	/// <summary>
	/// Called by a screen when it is shown, before it sets its base panel: the panels of the
	/// screen shown before are hidden at once and forgotten, and a base panel change still waiting
	/// is dropped.
	/// </summary>
	public void setPanelEnabled() {
		pendingBaseChange = null;

		foreach (GameObject panel in panelStack) {
			hideNow(panel);
		}
		hideNow(basePanel);

		panelStack.Clear();
		basePanel = null;
		baseVersion++;
	}

	/// <summary>
	/// Makes panel the base panel with no panel over it: it is shown and the panels shown before
	/// fade out.
	/// </summary>
	public void setBasePanel(GameObject panel) {
		pendingBaseChange = null;

		List<GameObject> old = new List<GameObject>(panelStack);
		old.Add(basePanel);

		panelStack.Clear();
		basePanel = panel;
		baseVersion++;

		foreach (GameObject oldPanel in old) {
			if (oldPanel != panel) {
				hidePanel(oldPanel);
			}
		}

		showPanel(panel);
	}

	/// <summary>
	/// Replaces the base panel (and closes every panel over it): the panel shown fades out, then
	/// then runs, then panel (if not null) is shown as the new base. isPanelActive answers for
	/// the new base at once. A call made while a fade-out is still waiting joins it: its then runs
	/// after the earlier ones, and its panel becomes the base.
	/// </summary>
	public void setNewBasePanel(GameObject panel, Action then) {
		GameObject shown = currentPanel;

		List<GameObject> old = new List<GameObject>(panelStack);
		old.Add(basePanel);

		panelStack.Clear();
		basePanel = panel;
		baseVersion++;

		// Panels over the shown one are already hidden; make sure of it.
		foreach (GameObject oldPanel in old) {
			if (oldPanel != shown && oldPanel != panel) {
				hideNow(oldPanel);
			}
		}

		BaseChange change = pendingBaseChange;
		bool hiding = shown != null && shown != panel && Utils.isShown(shown);

		if (change == null && !hiding) {
			// Nothing to wait for.
			runBaseChange(panel, baseVersion, then == null ? null : new List<Action> { then });
			return;
		}

		if (change == null) {
			change = new BaseChange();
			pendingBaseChange = change;

			// The wait does not depend on the panel's own fade, which another call may replace.
			DOTweenWait(change, Utils.TWEEN_DURATION, () => finishBaseChange(change));
		}

		change.panel = panel;
		change.version = baseVersion;
		if (then != null) {
			change.thenActions.Add(then);
		}

		if (hiding) {
			hidePanel(shown);
		}
	}

	private void finishBaseChange(BaseChange change) {
		if (pendingBaseChange != change) return;

		pendingBaseChange = null;
		runBaseChange(change.panel, change.version, change.thenActions);
	}

	private void runBaseChange(GameObject panel, int version, List<Action> thenActions) {
		if (thenActions != null) {
			foreach (Action action in thenActions) {
				try {
					action();
				}
				catch (Exception e) {
					Debug.LogException(e);
				}
			}
		}

		// Shown unless a then, or anything else, has changed the base since.
		if (panel != null && version == baseVersion && basePanel == panel && panelStack.Count == 0) {
			showPanel(panel);
		}
	}

	/// <summary>
	/// Opens panel over the current one, which fades out. A panel already open lower down is
	/// gone back to instead.
	/// </summary>
	public void goToPanel(GameObject panel) {
		if (panel == null) return;

		if (panel == currentPanel) {
			showPanel(panel);
			return;
		}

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
	/// Closes the panel on top and shows the one below (null), or closes every panel over panel.
	/// A panel that is not open is opened.
	/// </summary>
	public void backToPanel(GameObject panel) {
		if (panel == null) {
			if (panelStack.Count == 0) return;

			GameObject top = panelStack[panelStack.Count - 1];
			panelStack.RemoveAt(panelStack.Count - 1);

			hidePanel(top);
			showPanel(currentPanel);
			return;
		}

		if (panel == currentPanel) {
			showPanel(panel);
			return;
		}

		if (panel == basePanel) {
			backToStart();
			return;
		}

		int index = panelStack.IndexOf(panel);
		if (index < 0) {
			goToPanel(panel);
			return;
		}

		closePanelsFrom(index + 1);
		showPanel(panel);
	}

	/// <summary>
	/// Closes every panel and shows the base panel.
	/// </summary>
	public void backToStart() {
		if (panelStack.Count == 0) {
			showPanel(basePanel);
			return;
		}

		closePanelsFrom(0);
		showPanel(basePanel);
	}

	/// <summary>
	/// True when panel is the one on top.
	/// </summary>
	public bool isPanelActive(GameObject panel) {
		return panel != null && panel == currentPanel;
	}

	/// <summary>
	/// Removes the stack from index up: the top one fades out, the others (already hidden) are
	/// hidden at once.
	/// </summary>
	private void closePanelsFrom(int index) {
		GameObject top = panelStack[panelStack.Count - 1];

		for (int i = index; i < panelStack.Count - 1; i++) {
			hideNow(panelStack[i]);
		}
		panelStack.RemoveRange(index, panelStack.Count - index);

		hidePanel(top);
	}

	private void showPanel(GameObject panel) {
		if (panel == null || Utils.isShown(panel)) return;

		Utils.playTween(panel, true);
	}

	/// <summary>
	/// Fades the panel out, then deactivates it unless it has become the top one meanwhile.
	/// </summary>
	private void hidePanel(GameObject panel) {
		if (panel == null || !panel.activeSelf) return;

		Utils.playTween(panel, false, null, a => {
			if (a != null && a != currentPanel) {
				a.SetActive(false);
			}
		});
	}

	private void hideNow(GameObject panel) {
		if (panel == null) return;

		Utils.setVisible(panel, false);
	}

	/// <summary>
	/// Calls done after seconds of unscaled time (a tween of nothing, targeted at owner).
	/// </summary>
	private static void DOTweenWait(object owner, float seconds, Action done) {
		float progress = 0f;
		DOTween.To(() => progress, x => progress = x, 1f, seconds)
			.SetUpdate(true)
			.SetTarget(owner)
			.OnComplete(() => done());
	}

	#endregion
}
