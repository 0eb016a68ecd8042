/*
 * Orbits a camera around this pivot: horizontal drag spins the pivot, vertical drag moves the
 * camera within height limits.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour {


	public Transform cam;
	public Vector2 camYLimit;

	void Start ()
	{
		cam.LookAt (transform.position);
	}

	public void move(float dX,float dY)
	{
		Utils.shiftEulerY (transform, dX);
		Utils.shiftPositionY (cam.transform, -dY);

		// camYLimit.x is the lowest height and camYLimit.y the highest.
		cam.transform.localPosition = new Vector3(cam.transform.localPosition.x ,Mathf.Clamp(cam.transform.localPosition.y, camYLimit.x, camYLimit.y),cam.transform.localPosition.z);

		// Re-aims after moving so the pivot stays centred.
		cam.LookAt (transform.position);
	}
}
