using UnityEngine;

[ExecuteInEditMode]
public class AmbientLight : MonoBehaviour {

	public Color ambient = Color.white;
	public Material skyMat;
	
	// Use this for initialization
	void Start () {
		mcUpdate(); 
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplies in the editor every frame and in play only when something else has swapped the
		// skybox.
		if (!Application.isPlaying || RenderSettings.skybox != skyMat) {
			mcUpdate();
		}
	}
	
	private void mcUpdate(){
		RenderSettings.ambientLight = ambient;
		if (skyMat != null) {
			RenderSettings.skybox = skyMat;
		}	
	}
}
