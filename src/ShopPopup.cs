/*
 * Builds a shop popup with two tabs that switch between a misc container and a currency container.
 * Init must run before Show. It creates the tab group, hooks the tab click sound, sets localized
 * tab labels, selects the misc tab and initializes both containers. Show opens the popup through
 * the inherited Show, then passes the same celebration callback to both containers.
 */
using System;

using UnityEngine;
using Seltalio;
using Seltalio.Common.UI;
using StringID = UnityEngine.StringID;

public class ShopPopup : FrontScreenPopup
{
    [SerializeField] private AbstractUIButtonStateHandler _btnStateHandlerMisc;
    [SerializeField] private AbstractUIButtonStateHandler _btnStateHandlerCurrency;

    [SerializeField] private ShopMiscContainer _shopMiscContainer;
    [SerializeField] private ShopCurrencyContainer _shopCurrencyContainer;


    private UITabGroup _tabGroup;


    public override void Init()
    {
        base.Init();

        // Each tab pairs a button with its container's SetActive, so the tab group can show or
        // hide that container.
        _tabGroup = new UITabGroup(
            new UITabGroup.TabViewData(_btnStateHandlerMisc.Button,   _shopMiscContainer.gameObject.SetActive),
            new UITabGroup.TabViewData(_btnStateHandlerCurrency.Button,    _shopCurrencyContainer.gameObject.SetActive));

        _tabGroup.OnButtonPressed += ButtonClicked;

        _btnStateHandlerMisc.Label.text = Strings.Get(StringID.SHOP_POPUP_BOOSTS_TAB);
        _btnStateHandlerCurrency.Label.text = Strings.Get(StringID.SHOP_POPUP_CURENCY_TAB);
        // The misc tab is selected only after its label is set, so the shop always opens on the
        // boosts tab first.
        _tabGroup.SelectedButton = _btnStateHandlerMisc.Button;

        _shopMiscContainer.Init();
        _shopCurrencyContainer.Init();
    }

    public void Show(Action CheckCelebrationFlow, Action<Action> hideAction = null)
    {
        // The inherited Show runs before the containers receive the celebration callback.
        Show(hideAction);

        _shopMiscContainer.Show(CheckCelebrationFlow);
        _shopCurrencyContainer.Show(CheckCelebrationFlow);
    }

    private void ButtonClicked(UIButton sender)
    {
        TitanAudioManager.GetMainMenuAudio().uiButtonTab.Play();
    }
}
