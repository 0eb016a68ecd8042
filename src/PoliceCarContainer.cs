/*
 * Collects the police cars under this object and reactivates its children whenever it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoliceCarContainer: MonoBehaviour
{
	internal List<Transform> policeCars = new List<Transform>();

	private void Awake()
	{
		// Only direct children carrying a PoliceCar are listed.
		foreach(Transform child in transform)
		{
			if(child.GetComponent<PoliceCar>() != null)
			{
				policeCars.Add(child);
			}
		}

	}

	private void OnEnable()
	{
		// Every direct child is reactivated, not only police cars.
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(true);
		}
	}
}
