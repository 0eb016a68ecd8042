/*
 * Puts the car back upright after it has stayed upside down and nearly still for longer than
 * waitTime seconds.
 */
using UnityEngine;

public class CarSelfRighting : MonoBehaviour {

    private float lastOkTime;
    [SerializeField]
    private float waitTime = 3;
    [SerializeField]
    private float velocityThreshold = 1;

	void	Update() 
	{
		// Being upright or moving fast resets the timer. For example, with waitTime 3, a car that
		// flips and stops at t=10 is righted on the first frame after t=13.
		if (transform.up.y > 0 || GetComponent<Rigidbody>().velocity.magnitude > this.velocityThreshold) {
			lastOkTime = Time.time;
		}
        
		if (Time.time > lastOkTime + waitTime) {
			RightCar();
		}
	}

	void RightCar ()
	{
		transform.position += Vector3.up;
		// Keeps the forward direction but rebuilds the rotation around world up, which removes the
		// roll that left the car on its roof.
		transform.rotation = Quaternion.LookRotation(transform.forward);
	}
}
