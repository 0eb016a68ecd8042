/*
 * Dismissable panel: clickCancel destroys its whole game object at once.
 */
using UnityEngine;

public class PurchaseFailed : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void clickCancel()
	{
		DestroyImmediate(gameObject);
	}
}
