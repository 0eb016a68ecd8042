/*
 * One row of the more-games list: setButton stores the thumb index, fills image through
 * CrosspromotionManager and shows the thumb's name. A click logs an analytics event and opens that
 * thumb's platform link.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrosspromotionPanelButton : BaseUIButtonScript {

	private int index;
	public Image image;
	public Text title;

	protected override void OnClick(){
		base.OnClick();
		
		// Reads localData directly, as setButton already did; an index past the end uses the first
		// thumb's link.
		string url = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count > index ? CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[index].link.platformValue : CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[0].link.platformValue;
		PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("MoreGamesCrosspromotionButtonClick", new System.Collections.Generic.Dictionary<string, object>{{"Index", "_" + index},{"Link", url}});
		UtilParking.OpenURL(url);
	}
	
	public void setButton(int i){
		index = i;
		
		PersistentLocalSingleton<CrosspromotionManager>.Instance.setSpriteImage(image,index);
		title.text = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[index].name;
	}
}
