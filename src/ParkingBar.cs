/*
 * References a progress slider and a timer label, and hides the countdown object whenever the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingBar : MonoBehaviour {

    public GameObject countDownObject;
    public Slider progressBar;
    public Text timerLabel;

    void OnEnable() {
		countDownObject.SetActive (false);
    }
}
