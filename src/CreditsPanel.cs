using UnityEngine;

/// <summary>
/// Empty panel behaviour with no logic yet.
/// </summary>
public class CreditsPanel : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
