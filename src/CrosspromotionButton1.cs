/*
 * Cross-promotion slot for a fixed index: Start asks CrosspromotionManager to fill image. A click,
 * once local data is loaded, logs an analytics event and opens that thumb's platform link.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrosspromotionButton1 : BaseUIButtonScript {

	public int index;
	public Image image;
	
	// Use this for initialization
	void Start () {
		PersistentLocalSingleton<CrosspromotionManager>.Instance.setSpriteImage(image,index);
	}

	protected override void OnClick(){
		base.OnClick();
	
		if(CustomUnitySingletonPersistent<LocalDataManager>.Instance.isDataLoaded){
			// An index past the end of thumbs falls back to the first thumb's link.
			string url = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count > index ? CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[index].link.platformValue : CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[0].link.platformValue;
			PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("PanelCrosspromotionButtonClick", new System.Collections.Generic.Dictionary<string, object>{{"Index", "_" + index},{"Link", url}});
			UtilParking.OpenURL(url);
		}
	}

}
