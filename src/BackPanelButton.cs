/*
 * Click handler that calls backToStart on the UserInterface when exitAll is set, otherwise
 * backToPanel with null.
 */
using UnityEngine;

public class BackPanelButton : BaseUIButtonScript {

	public bool exitAll;
	
	protected override void OnClick(){
		if(exitAll){
			CustomUnitySingleton<UserInterface>.Instance.backToStart();
		}else{
			CustomUnitySingleton<UserInterface>.Instance.backToPanel(null);
		}
	}

}
