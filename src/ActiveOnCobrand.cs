/*
 * On enable, deactivates its object unless the current cobrand's presence in cobrands matches
 * showOnCobrands.
 */
using UnityEngine;

public class ActiveOnCobrand : MonoBehaviour {
	
	public bool showOnCobrands = true;
	public WebManager.Cobrands[] cobrands;

	private void OnEnable() {
		gameObject.SetActive(System.Array.IndexOf(cobrands, CustomUnitySingletonPersistent<WebManager>.Instance.cobrand) == -1 ^ showOnCobrands);
	}
}
