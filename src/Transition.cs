/*
 * Runs a loading-screen transition. loadScene fades in the backdrop, and when that tween finishes
 * it fades in the title and load panels and starts LoadScene. LoadScene loads the scene
 * asynchronously, waits for LocalDataManager to report its data loaded, then fades the panels out
 * in reverse and calls the end action. An optional label cycles dots while loading, and forceEnd
 * hides everything at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Transition : MonoBehaviour {

    public GameObject backGameObject;
    public GameObject titleGameObject;
    public GameObject loadGameObject;

    /// <summary>
    /// Must be set from outside for the dots animation to run; loadScene and LoadScene both skip it
    /// when null.
    /// </summary>
    internal Text loadLabel;
    internal LoadingAnimation loadAnimation;

    private System.Action endAction;
    private string sceneName;
    private bool isFirstTransitionDone;
    private Coroutine dotsRoutine;

    public void loadScene(string pSceneName,System.Action pEndAction) {
        gameObject.SetActive(true);
        this.endAction = pEndAction;
        this.sceneName = pSceneName;

        // The scene load is not requested until this backdrop tween's callback, so the screen is
        // covered first.
        Utils.playTween(backGameObject, true, callBack: (a) =>
        {
            isFirstTransitionDone = true;
            Utils.playTween(titleGameObject, true);
            Utils.playTween(loadGameObject, true);
            StartCoroutine(LoadScene());
        });
        
		if(loadLabel != null){
			dotsRoutine = StartCoroutine (dotsAnim ());
		}
    }

    IEnumerator LoadScene() {
        yield return new WaitForSeconds(0.5f);

		int sceneIndex;
		// A sceneName that parses as an integer, such as "2", loads by build index; any other
		// string loads by name.
		AsyncOperation async = int.TryParse(sceneName, out sceneIndex) ? Application.LoadLevelAsync(sceneIndex) : Application.LoadLevelAsync (sceneName);
		while (!async.isDone || !isFirstTransitionDone) {
			yield return null;
		}		
		
		// Holds the transition until the persistent LocalDataManager reports its data loaded; this
		// wait has no timeout.
		while (!CustomUnitySingletonPersistent<LocalDataManager>.Instance.isDataLoaded) {
			yield return null;
		}
		if(loadLabel != null){
			dotsStop ();
		}

		yield return new WaitForSeconds(0.1f);
        Utils.playTween(loadGameObject, false);
        Utils.playTween(titleGameObject, false, callBack: (a) =>
        {
            Utils.playTween(backGameObject, false, callBack :(b) =>
            {
                gameObject.SetActive(false);
            });
        });
        // endAction runs right after the fade-outs start, not when they finish.
        if (endAction != null) endAction();
    }

	int dotIndex = 0;
	IEnumerator dotsAnim(){
		while(isActiveAndEnabled){
			setLoadingText(dotIndex);
			// Cycles 0, 1, 2, 3, 0 every 0.15 seconds; the loop ends once this component is
			// disabled or its object inactive.
			dotIndex = (dotIndex+1) % 4;
			yield return new WaitForSeconds(0.15f);
		}
	}

	void setLoadingText(int index){
		// Every variant is four characters long, so the label keeps the same width.
		string dots = "    ";				
		if(index == 1){
			dots = "   .";
		}else if(index == 2){
			dots = "  ..";
		}else if(index == 3){
			dots = " ...";
		}
		loadLabel.text = "Loading" + dots;
	}

	void dotsStop(){
		if (dotsRoutine != null) StopCoroutine (dotsRoutine);
		// Leaves the label showing three dots.
		setLoadingText (3);
	}

    /// <summary>
    /// Force the end of the transition in the current status
    /// </summary>
    public void forceEnd()
    {
        // Zero alpha and disabled tweens leave each panel invisible; deactivating the object
        // afterwards also stops its running coroutines.
        Utils.SetAlpha(loadGameObject, 0.0f);
        Utils.DisableTween(loadGameObject);

        Utils.SetAlpha(titleGameObject, 0.0f);
        Utils.DisableTween(titleGameObject);

        Utils.SetAlpha(backGameObject, 0.0f);
        Utils.DisableTween(backGameObject);

        gameObject.SetActive(false);
        if (endAction != null) endAction();
    }
}
