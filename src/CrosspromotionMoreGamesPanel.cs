/*
 * When LocalDataManager delivers local data, sizes the table to the thumb count, refreshes it and
 * binds each row's CrosspromotionPanelButton to its thumb index.
 */
using UnityEngine;

public class CrosspromotionMoreGamesPanel : MonoBehaviour {
	
	public UIDynamicTable table;

	// Use this for initialization
	void Start () {
		CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(()=>{
			table.number = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count;
		
			table.refresh();
			for(int i = 0; i < CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count; i++){
				table.elementsList[i].GetComponent<CrosspromotionPanelButton>().setButton(i);
			}
		});
	}
}
