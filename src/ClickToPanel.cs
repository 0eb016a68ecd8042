/*
 * Click handler that sends the UserInterface to panel, and does nothing while panel is unset.
 */
using UnityEngine;

public class ClickToPanel : BaseUIButtonScript {

	public GameObject panel;
	
	protected override void OnClick(){
	
		if(panel != null){
			CustomUnitySingleton<UserInterface>.Instance.goToPanel(panel);
		}
	}
}
