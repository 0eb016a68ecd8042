using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Delays on unscaled time, so they also run while the game is paused (timeScale 0).
/// </summary>
public class UnScaledTime : CustomUnitySingletonPersistent<UnScaledTime> {

	/// <summary>
	/// Calls action once seconds of unscaled time have passed (at the earliest on the next frame).
	/// </summary>
	public void setDelay(float seconds, Action action) {
		StartCoroutine(delay(seconds, action));
	}

	private IEnumerator delay(float seconds, Action action) {
		float elapsed = 0f;
		do {
			yield return null;
			elapsed += Time.unscaledDeltaTime;
		} while (elapsed < seconds);

		action();
	}
}
