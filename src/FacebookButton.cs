/*
 * Button subclass whose OnClick adds nothing, so clicks only reach onClickAction.
 */
using UnityEngine;

public class FacebookButton : BaseUIButtonScript {
	
	protected override void OnClick(){
		base.OnClick();
		
		if(enabled){
		}
	}
}
