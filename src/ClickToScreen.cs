/*
 * Click handler that changes the UserInterface to screen, also passing firstPanel as the panel to
 * open when one is assigned.
 */
using UnityEngine;

public class ClickToScreen : BaseUIButtonScript {

	public ScreenName screen;
	public GameObject firstPanel;
	
	protected override void OnClick(){
		if(firstPanel != null){
			CustomUnitySingleton<UserInterface>.Instance.changeScreen(screen,firstPanel);
		}
		else{
			CustomUnitySingleton<UserInterface>.Instance.changeScreen(screen);
		}
	}
}
