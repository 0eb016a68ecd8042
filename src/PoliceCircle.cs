/*
 * Pulses a ring by scaling it along a curve while fading it out as it grows.
 */
using UnityEngine;

public class PoliceCircle : MonoBehaviour {
	public AnimationCurve animCurve;
	private float timer;
	public float animSpeed = 1.0f;
	private float animationValue;
	private Vector3 scale = new Vector3(0,0,0);

	// Use this for initialization
	void Start () {
		// A random starting phase keeps several rings out of step.
		timer = Random.Range(0f,1f);
	}
	
	// Update is called once per frame
	void Update () {

		animationValue = animCurve.Evaluate(timer * animSpeed);

		// A curve value of 0.5 gives scale 2 and alpha 0.5.
		scale = new Vector3(animationValue*4,animationValue*4, animationValue*4);

		transform.GetComponent<Renderer>().material.color = new Color(1,1,1,1.0f-animationValue);

		transform.localScale = scale; 

		timer += Time.deltaTime;
	}
}
