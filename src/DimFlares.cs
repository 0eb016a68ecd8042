/*
 * Each frame scales every child lens flare's brightness by strength, by inverse distance to the
 * main camera and, optionally, by the angle between this object's forward and the camera's
 * forward.
 */
using UnityEngine;

public class DimFlares : MonoBehaviour {

	public float strength = 1.0f;
	public bool compareCameraAngle = false;
	
	private LensFlare[] flares;
	private float distance;
	private float falloff;

	
	void Start () {
		flares = GetComponentsInChildren<LensFlare> ();
	}
	
	// Update is called once per frame
	void Update () {
		
		distance = Mathf.Clamp (Vector3.Distance (Camera.main.transform.position, transform.position), 1.0f, 300.0f);
		// e.g. strength 1 at 35 units: falloff 7/70 = 0.1, so brightness is 0.1.
		falloff = (7.0f * strength) / (2 * distance);

		float cameraAngle = 1.0f;
		if (compareCameraAngle) {
			cameraAngle = (Vector3.Angle (transform.forward, Camera.main.transform.forward) - 120) / 60;
			if (cameraAngle < 0.0f)
				cameraAngle = 0.0f;
		} else {
			cameraAngle = 1.0f;
		}
		
		for (int i = 0; i < flares.Length; i++) {
			flares[i].brightness = strength * falloff * cameraAngle;
		}
	}
}
