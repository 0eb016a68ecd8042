/*
 * Click handler that plays the named clip, but only when an AudioController instance exists.
 */
using UnityEngine;

public class ButtonSound : BaseUIButtonScript {

	public string audioClip = "Click";

	protected override void OnClick(){
		base.OnClick();
		if(SingletonMonoBehaviour<AudioController>.DoesInstanceExist()){
			AudioController.Play(audioClip);
		}
	}

}
