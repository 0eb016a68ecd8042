/*
 * Plays a two-stage cover animation. startTransition fades in the backdrop, then the title, and
 * calls back half a second later through the UnScaledTime singleton; endTransitionAnim reverses it
 * in the same order. forceEndTransition cuts it off at once, but only while UserInterface reports
 * a transition active.
 */
using UnityEngine;

public class TransitionAnim : MonoBehaviour {
    public GameObject backGameObject;
    public GameObject titleGameObject;

    public void startTransition(System.Action callBack) {

        Utils.setVisible(gameObject, true);

        // The title is hidden first so it appears only after the backdrop tween completes.
        titleGameObject.SetActive(false);
        Utils.playTween(backGameObject, true, callBack: (a) =>{
            Utils.playTween(titleGameObject, true);
            // callBack must be non-null, or Invoke throws when the delay fires.
            CustomUnitySingletonPersistent<UnScaledTime>.Instance.setDelay(0.5f, () => { callBack.Invoke(); });
        });
    }

    public void endTransitionAnim()
    {
        Utils.playTween(titleGameObject, false);
        // The backdrop starts fading only after this half-second delay, once the title fade has
        // had time to run.
        CustomUnitySingletonPersistent<UnScaledTime>.Instance.setDelay(0.5f, () =>
        {
            Utils.playTween(backGameObject, false, callBack: (a) =>
            {
                gameObject.SetActive(false);
            });

        });
    }

    public void forceEndTransition()
    {
        // Does nothing unless a transition is active; after hiding both objects it tells
        // UserInterface the transition has ended.
        if (CustomUnitySingleton<UserInterface>.Instance.transitionActive)
        {
            Utils.SetAlpha(titleGameObject, 0.0f);
            Utils.SetAlpha(backGameObject, 0.0f);

            Utils.DisableTween(titleGameObject);
            Utils.DisableTween(backGameObject);

            gameObject.SetActive(false);
            CustomUnitySingleton<UserInterface>.Instance.endTransition();
        }
    }
}
