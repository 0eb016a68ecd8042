/*
 * Plays a frame animation at start, then tweens its object, then asks the transition manager for
 * the next scene.
 */
using UnityEngine;

public class SimpleAnimationPreloader : MonoBehaviour {
    /// <summary>
    /// Must be assigned before Start runs, which uses it without a null check.
    /// </summary>
    public FramesAnimationUI animationObject;

    void Start () {
        animationObject.play(true, () => {
            Utils.playTween(animationObject.gameObject, true, null, (a) => {
                CustomUnitySingletonPersistent<TransitionManager>.Instance.nextScene();
            });
        });
    }
}
