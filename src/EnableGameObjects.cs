/*
 * Ties gObjects to this component's enabled state: enabling sets them to enableGameObjects and
 * disabling sets them to its opposite. Awake applies the same rule, which covers a component that
 * starts disabled.
 */
using UnityEngine;

public class EnableGameObjects : MonoBehaviour {

	public GameObject[] gObjects;
	public bool enableGameObjects = true;

	protected void Awake(){
		if(enabled){
			Utils.SetActive(gObjects,enableGameObjects);
		}else{
			Utils.SetActive(gObjects,!enableGameObjects);
		}
	}

	protected void OnEnable () 
	{
		Utils.SetActive (gObjects, enableGameObjects);
	}

	protected void OnDisable(){
		Utils.SetActive (gObjects, !enableGameObjects);
	}
}
