using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes scenes behind the loading transition, which is kept with it across the load.
/// </summary>
public class TransitionManager : CustomUnitySingletonPersistent<TransitionManager> {

	public Transition transition;

	protected override void CustomAwake() {
		transition.loadLabel = transition.loadGameObject.GetComponentInChildren<Text>(true);
		transition.loadAnimation = transition.loadGameObject.GetComponentInChildren<LoadingAnimation>(true);
	}

	/// <summary>
	/// Loads the scene by name (a number is a build index).
	/// </summary>
	public void navigateToScene(string sceneName) {
		transition.loadScene(sceneName, null);
	}

	public void nextScene() {
		navigateToScene((SceneManager.GetActiveScene().buildIndex + 1).ToString());
	}
}
