/*
 * Click handler that opens url through UtilParking while the component is enabled.
 */
using UnityEngine;

public class ButtonGotoUrl : BaseUIButtonScript {
	
	public string url;
	
	protected override void OnClick(){
		base.OnClick ();
		
		if(enabled){
			UtilParking.OpenURL(url);
		}
	}
}
