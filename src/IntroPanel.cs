/*
 * Empty intro panel component with only an empty constructor.
 */
using UnityEngine;

public class IntroPanel : MonoBehaviour
{

	public IntroPanel()
	{
		
	}
	
}
