/*
 * Panel script whose exitClick quits the application; OnEnable is empty.
 */
using UnityEngine;

public class ExitPanel : MonoBehaviour {
	
	void OnEnable(){ 
	
	}
	
	public void exitClick(){
		Application.Quit();
	}
}
