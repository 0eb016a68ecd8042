/*
 * Hides itself once ads are turned off; while inactive, its Update no longer runs, so it stays
 * hidden.
 */
using UnityEngine;

public class SkipAdsButton : MonoBehaviour {
    void Start() {

    }


    void Update() {
        if (!DataManager.Instance.persistentObject.isShowingAds) { gameObject.SetActive(false); }
    }
}
