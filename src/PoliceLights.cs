using UnityEngine;

public class PoliceLights : MonoBehaviour {
	public AnimationCurve LightCurve;
	private float timer;
	public float flashSpeed = 1.0f;
	public LensFlare redFlare;
	public LensFlare blueFlare;

	// Use this for initialization
	void Start () {
		// Random start phase so separate cars do not flash in unison.
		timer = Random.Range(0f,1f);
	}
	
	// Update is called once per frame
	void Update () {

		redFlare.brightness = LightCurve.Evaluate(timer * flashSpeed);
		// Blue is the complement of red, so a curve value of 0.8 gives red 0.8 and blue 0.2.
		blueFlare.brightness = 1.0f-LightCurve.Evaluate(timer * flashSpeed);

		timer += Time.deltaTime;
	}
}
