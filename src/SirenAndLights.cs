/*
 * Toggles a looping siren sound and the siren lights together.
 */
using UnityEngine;

public class SirenAndLights : MonoBehaviour {

	public bool onOff;
	public AudioSource sirenAudioSource;
	public IsPressedButton sirenButton;
	public GameObject SirenLights;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		// Each call flips the state, so calls alternate between on and off.
		onOff = !onOff;

		if(onOff)
		{
			sirenAudioSource.Play();
			// Loop is set along with Play, and Stop clears it.
			sirenAudioSource.loop = true;
			SirenLights.SetActive(true);
		}
		else
		{
			sirenAudioSource.Stop();
			sirenAudioSource.loop = false;
			SirenLights.SetActive(false);
		}
	}
}
