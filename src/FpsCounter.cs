using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour {

	float accum = 0; // FPS accumulated over the interval
	int frames = 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval
	const float updateInterval = 0.5f;
	
	// Use this for initialization
	void Start () {
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;
		// Adds the scaled instantaneous rate each frame; the shown value is the mean of these, not
		// frames over time.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if (timeleft <= 0.0)
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			GetComponent<Text>().text = System.String.Format("{0:F2} FPS",fps);
			
			// Under 10 FPS red, under 30 yellow, else green.
			if(fps < 10.0f)
				GetComponent<Text>().color = Color.red;
			else if(fps < 30.0f)
				GetComponent<Text>().color = Color.yellow;
			else
				GetComponent<Text>().color = Color.green;
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
