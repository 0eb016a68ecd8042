using UnityEngine;

public class TutorialPanel : MonoBehaviour {
    public GameObject moreGamesObject;
    public GameObject moreGamesObject2;

	void Start () {

        // For the fog, zensaVia and y8 cobrands the first more-games object is hidden and the
        // optional second shown. Otherwise the second is hidden.
        if (CustomUnitySingletonPersistent<WebManager>.Instance.cobrand == WebManager.Cobrands.fog || CustomUnitySingletonPersistent<WebManager>.Instance.cobrand == WebManager.Cobrands.zensaVia || CustomUnitySingletonPersistent<WebManager>.Instance.cobrand == WebManager.Cobrands.y8) {
            moreGamesObject.SetActive(false);
            if (moreGamesObject2 != null) { moreGamesObject2.SetActive(true); }
        }else if (moreGamesObject2 != null) { moreGamesObject2.SetActive(false); }
	}

    public void clickExit() {
        gameObject.SetActive(false);
    }
}
