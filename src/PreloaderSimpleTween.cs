/*
 * Tweens the logo, then on completion uses UnScaledTime.setDelay(1) before asking
 * TransitionManager for the next scene.
 */
using DG.Tweening;
using UnityEngine;

public class PreloaderSimpleTween : MonoBehaviour
{
    public GameObject logo;

    private void Start() => Utils.playTween(logo, true, 1, a => endAnimation());

    private void endAnimation() => CustomUnitySingletonPersistent<UnScaledTime>.Instance.setDelay(1, () => { CustomUnitySingletonPersistent<TransitionManager>.Instance.nextScene(); });
}
