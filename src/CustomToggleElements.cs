/*
 * Two-state switch: setting value tweens activeObjects visible and disabledObjects hidden when
 * true, and the reverse when false.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomToggleElements : MonoBehaviour {
 
    public GameObject[] activeObjects;
	public GameObject[] disabledObjects;
	public bool startValue = true;
	private bool isValueAlreadySet = false;

	void Awake(){
		// Skipped if another script set value before Awake, so that choice wins over startValue.
		if(!isValueAlreadySet){
			value = startValue;
		}
	}

	private bool _value;
	public bool value{
		get {return _value;}
		set{
			isValueAlreadySet = true;
			_value = value;
			
			foreach(GameObject g in activeObjects){
      			Utils.setVisibleTween(g, _value);
      		}
      		
      		foreach(GameObject g in disabledObjects){
      			Utils.setVisibleTween(g,  !_value);
      		}
		}
	}
}
