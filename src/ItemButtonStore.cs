/*
 * Fills a store button's currency and price labels and picks its icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButtonStore : BaseUIButtonScript {
    public Text currencyLabel;
    public Text localPriceLabel;

    public ImageArray icon;

    public void setButton(string currency, string localPrice, int iconIndex){

        // Null or empty text keeps the label's current value, while the icon index is always
        // applied.
        if (!string.IsNullOrEmpty(currency)) {
            currencyLabel.text = currency;
        }

        if (!string.IsNullOrEmpty(localPrice)) {
            localPriceLabel.text = localPrice;
        }

        icon.index = iconIndex;
    }
}
