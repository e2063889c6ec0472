/*
 * Tells the player they lack a currency and offers one currency pack. The confirm button shows the
 * pack's localized price, and a second message line states how much of that currency the pack
 * gives. Init adds a Splash module under the background holder.
 */
using System;
using UnityEngine;

public class NotEnoughCurrencyPopup : ConfirmationPopup
{
    [SerializeField] private UILabel message2;
    [SerializeField] private GameObject bgHolder;

    public override void Init()
    {
        base.Init();
        UIController.ScreenManager.UIScreen.CreateModule<Splash>(bgHolder, "LoadingBackground");
    }

    public void Show(int amountOfCoinsNeeded, GameCurrencyConstants currency, ShopProducts.CurrencyPack pack, Action<Action> yesAction, Action<Action> noAction)
    {
        var properties = TitanExtensions.Properties(currency);

        Show(string.Format(Strings.Get(StringID.NOT_ENOUGH_CURRENCY_POPUP_TITLE), properties.localizedName),
            string.Format(Strings.Get(StringID.NOT_ENOUGH_CURRENCY_POPUP_BODY_YOU_NEED), amountOfCoinsNeeded, properties.localizedName),
            pack.LocalizedPrice,
            Strings.Get(StringID.NOT_ENOUGH_CURRENCY_POPUP_CANCEL),
            yesAction,
            noAction);

        // Runs after the base Show, so this second line is set once the base labels and actions
        // are in place.
        message2.text = string.Format(Strings.Get(StringID.NOT_ENOUGH_CURRENCY_POPUP_BODY_BUY), pack.currencyRewards[currency].Amount, pack.LocalizedPrice);
    }
}
