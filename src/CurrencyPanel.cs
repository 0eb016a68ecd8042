/*
 * Shows the diamond count from the persistent data in a text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyPanel : MonoBehaviour
{
	public Text				coinsLabel;

	
	public CurrencyPanel()
	{

	}

	
	void Update ()
	{
		// The label is left unchanged until local data has loaded.
		if(CustomUnitySingletonPersistent<LocalDataManager>.Instance.isDataLoaded){
			coinsLabel.text = DataManager.Instance.persistentObject.diamonds.ToString();
		}
	}
}
