/*
 * Plays the logo tween and passes the tween helper a callback that navigates to "GameScene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class Preloader1 : MonoBehaviour
{
    public GameObject logo;

    void Start()
    {
		Utils.playTween(logo , true, null, delegate(GameObject a) {
			CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene("GameScene");
		});  
    }
}
