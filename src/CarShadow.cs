using UnityEngine;

public class CarShadow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Copies only the parent's yaw, so pitch and roll never tilt it.
        transform.rotation = Quaternion.Euler(0, transform.parent.rotation.eulerAngles.y, 0);
	}
}
