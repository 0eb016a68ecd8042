using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes scenes behind the loading transition, which stays with it across the load.
/// </summary>
public class TransitionManager : CustomUnitySingletonPersistent<TransitionManager> {

	public Transition transition;

	protected override void CustomAwake() {
		base.CustomAwake();

		if (transition == null) {
			transition = GetComponentInChildren<Transition>(true);
		}

		if (transition == null) {
			return;
		}

		// The transition runs the load, so it must outlive the scene it starts from.
		if (transition.transform.root != transform.root) {
			DontDestroyOnLoad(transition.transform.root.gameObject);
		}

		if (transition.loadGameObject != null) {
			transition.loadLabel = transition.loadGameObject.GetComponentInChildren<Text>(true);
			transition.loadAnimation = transition.loadGameObject.GetComponentInChildren<LoadingAnimation>(true);
		}
	}

	/// <summary>
	/// Loads the scene by name (a number is a build index).
	/// </summary>
	public void navigateToScene(string sceneName) {
		if (transition != null) {
			transition.loadScene(sceneName, null);
		} else {
			int index;
			if (int.TryParse(sceneName, out index)) {
				SceneManager.LoadSceneAsync(index);
			} else {
				SceneManager.LoadSceneAsync(sceneName);
			}
		}
	}

	/// <summary>
	/// Loads the scene after the active one in the build order.
	/// </summary>
	public void nextScene() {
		navigateToScene((SceneManager.GetActiveScene().buildIndex + 1).ToString());
	}
}
