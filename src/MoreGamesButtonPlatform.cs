/*
 * Holds two store URLs editable in the inspector, and OnClick returns early while the component is
 * disabled.
 */
using UnityEngine;

public class MoreGamesButtonPlatform : MonoBehaviour
{
	public string GooglePlayUrl = "https://store.example/developer?id=samplestudio";

	public string iTunesUrl = "https://apps.example/us/artist/samplestudio/id000000000";

	private void Start()
	{
	}

	private void OnClick()
	{
		if (!enabled)
		{
			return;
		}
	}
}
