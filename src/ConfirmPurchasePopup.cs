/*
 * Asks the player to confirm a purchase by filling the yes/no popup with a localized title and
 * button labels, and a body naming the product, its price and the currency's localized name.
 */
using System;
using UnityEngine;

public class ConfirmPurchasePopup : ConfirmationPopup
{
    public void Show(string productName, int price, GameCurrencyConstants currency, Action<Action> yesAction, Action<Action> noAction = null)
    {
        Show(Strings.Get(StringID.CONFIRM_PURCHASE_POPUP_TITLE),
            string.Format(Strings.Get(StringID.CONFIRM_PURCHASE_POPUP_BODY), productName, price, TitanExtensions.Properties(currency).localizedName),
            Strings.Get(StringID.CONFIRM_PURCHASE_BUTTON),
            Strings.Get(StringID.CANCEL_PURCHASE_BUTTON),
            yesAction,
            noAction);
    }
}
