/*
 * On Start, keeps the object active only on mobile when hideOnWeb is set, else only off mobile.
 */
using UnityEngine;

public class ButtonHidePlatform : MonoBehaviour {

	public bool hideOnWeb = true;

	// Use this for initialization
	void Start () {
		gameObject.SetActive(!((hideOnWeb && !GameManager.isMobilePlatform) || (!hideOnWeb && GameManager.isMobilePlatform)));
	}
}
