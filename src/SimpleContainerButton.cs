/*
 * A button that shows one of several item objects at a time, chosen by an index that switches
 * every other item off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleContainerButton : BaseUIButtonScript {
    public Image icon;
    public Text title;
    public Text text1;
    public GameObject[] items;

    private int _activeItemIndex = 0;
    public int activeItemIndex {
        get { return _activeItemIndex; }
        set {
            // Only the top is clamped: 7 with three items becomes 2, while a negative index
            // matches no item and leaves every non-null item inactive.
            _activeItemIndex = Mathf.Min(value, items.Length - 1);
            for (int i = 0; i < items.Length; ++i) {
                if (items[i] != null) {
                    items[i].SetActive(i == _activeItemIndex);
                }
            }
        }
    }
}
