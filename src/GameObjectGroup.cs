/*
 * Selects an entry of gameObjects by index through Utils.SetActive; Awake applies startIndex when
 * it is in range.
 */
using UnityEngine;

public class GameObjectGroup : MonoBehaviour {
	
	public GameObject[] gameObjects;
	private int? _index;
	
	[SerializeField]
	private int startIndex = -1;
	
	public int? index{
		get {return _index;}
		set {
			_index = value;
			
			Utils.SetActive(gameObjects, true, _index);
		}
	}
	
	public GameObject currentObject{
		get{
			// Returns null while no index is set, because comparing a null int? yields false.
			return _index >= 0 ? gameObjects[_index.Value] : null; 
		}
	}
	
	void Awake(){
		if(startIndex >= 0 && startIndex < gameObjects.Length){
			index = startIndex;
		}
	}
}
