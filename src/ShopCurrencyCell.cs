/*
 * Displays one currency pack in the shop and forwards presses of its buy button, together with the
 * pack currently bound, to the action given in Init. Awake hooks the click once, and SetCell
 * replaces the bound pack, so a reused cell buys the pack it now shows.
 */
using System;
using UnityEngine;

public class ShopCurrencyCell : MonoBehaviour
{
    [SerializeField] private UILabel _lblName;
    [SerializeField] private UILabel _lblDescription;
    [SerializeField] private UILabel _lbPurchaseRemovesAds;
    [SerializeField] private GameObject _goPurchaseRemovesAdsBanner;
    [SerializeField] private GameObject _btnBuy;
    [SerializeField] private UIButton _btnBuyUIButton;
    [SerializeField] private UISprite _btnBuySprite;
    [SerializeField] private UILabel _lblBuyButton;
    [SerializeField] private UISprite _currencyPackFill;
    [SerializeField] private UISprite _currencyPackIcon;


    private Action<ShopCurrencyContainer.CurrencyListAdapter.CurrencyCellObject> onBuyAction;
    ShopCurrencyContainer.CurrencyListAdapter.CurrencyCellObject _currencyPackObject;

    void Awake()
    {
        // The lambda reads _currencyPackObject when the button is clicked, not when it is hooked,
        // so each press uses the most recently bound pack.
        UIEventListener.Get(_btnBuy).onClick += (go) =>
        {
            onBuyAction.SafeInvoke(_currencyPackObject);
        };
    }

    public void Init(Action<ShopCurrencyContainer.CurrencyListAdapter.CurrencyCellObject> onBuy)
    {
        onBuyAction = onBuy;
    }

    public void SetCell(ShopCurrencyContainer.CurrencyListAdapter.CurrencyCellObject currencyPackObject)
    {
        _currencyPackObject = currencyPackObject;
        ShopProducts.CurrencyPack currencyPack = _currencyPackObject.product;
        _lblName.text = currencyPack.Name;
        // The pack description is a format string. It is filled with the gold amount if the pack
        // gives gold and otherwise with the token amount, so "{0} Gold" with 500 becomes "500
        // Gold". The pack must give gold or tokens for the lookup to find a key.
        if (currencyPack.currencyRewards.ContainsKey(GameCurrencyConstants.Gold))
        {
            _lblDescription.text = string.Format(currencyPack.Description, currencyPack.currencyRewards[GameCurrencyConstants.Gold].Amount);
        }
        else
        {
            _lblDescription.text = string.Format(currencyPack.Description, currencyPack.currencyRewards[GameCurrencyConstants.Token].Amount);   
        }
        
        _lblBuyButton.text = _currencyPackObject.product.LocalizedPrice;
        _currencyPackIcon.spriteName = currencyPack.Icon;

        _lbPurchaseRemovesAds.text = Strings.Get(StringID.REMOVES_ADS);
        // The removes-ads banner is shown only while adsEnabled is set on the cell object.
        _goPurchaseRemovesAdsBanner.SetActive(currencyPackObject.adsEnabled);
    }
}
