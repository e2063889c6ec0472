/*
 * Shows the shop's real-money currency list and runs purchases from it. Init wires the list
 * adapter, the refresh and retry buttons, and a subscription to the profile's product-list event.
 * Show stores the celebration callback and fetches products. Purchases, unfinished-purchase
 * retries and the one-time Facebook reward each call the profile asynchronously and, on success,
 * run that stored callback. The nested adapter maps each list entry to one of three cell prefabs
 * by its runtime type.
 */
using System;
using System.Collections.Generic;
using InAppPurchase;
using Seltalio.Common;
using Seltalio.Common.UI;
using Seltalio.IAP;
using Magic;
using UnityEngine;

public partial class ShopCurrencyContainer : MonoBehaviour
{
	[SerializeField]
	private ScrollView _featuredListView;

	[SerializeField]
	private GameObject _likeFacebookCell;

	[SerializeField]
	private GameObject _currencyCell;

	[SerializeField]
	private GameObject _textCurrencyCell;

	[SerializeField]
	private GameObject _refresh;

	[SerializeField]
	private GameObject _refreshButton;

	[SerializeField]
	private UILabel _refreshTitle;

	[SerializeField]
	private UILabel _refreshMessage;

	[SerializeField]
	private UILabel _refreshButtonLabel;

	[SerializeField]
	private GameObject _retryFailedButton;

	[SerializeField]
	private UILabel _retryFailedLabel;

	private CurrencyListAdapter _adapter;

	private List<CurrencyListAdapter.ICurrencyCellObject> _contentList = new List<CurrencyListAdapter.ICurrencyCellObject>();

	/// <summary>
	/// Set by Show and invoked after purchases, retries and the Facebook claim succeed; it stays
	/// unset until Show runs.
	/// </summary>
	private Action OnCelebrationFlowCheck;

    public void Init()
    {
        // Anchors are refreshed first because GetContainer sizes every new cell to the current
        // width of this root panel.
        _featuredListView.rootPanel.UpdateAnchors();
        _adapter = new CurrencyListAdapter(_contentList, _currencyCell, _textCurrencyCell, _likeFacebookCell, _featuredListView, OnCurrencyButtonPressed, OnLikeFacebook);
        _featuredListView.SetAdapter(_adapter);
        // Handlers here are added with += and never replaced, so each further call to Init stacks
        // another copy of them.
        UIEventListener.Get(_refreshButton).onClick += delegate
        {
            // Passes true so the fetch ignores product-list expiry, unlike the default call made
            // from Show.
            RefreshProducts(true);
        };
        UIEventListener.Get(_retryFailedButton).onClick += delegate
        {
            UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
            GameManager.instance.PlayerProfile.ResolveUnfinishedPurchases(delegate(LocalPlayer player)
            {
                UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
                OnCelebrationFlowCheck.SafeInvoke();
            });
        };
        // Both the refresh panel and the retry button start hidden; nothing in this class shows
        // them again.
        _refresh.SetActive(false);
        _retryFailedButton.SetActive(false);
        // OnDestroy removes this subscription, so the profile keeps no reference to a destroyed
        // container.
        GameManager.instance.PlayerProfile.OnProductListChanged += SetListContent;
        _refreshTitle.text = Strings.Get(StringID.IAP_SHOP_RETRY_TITLE);
        _refreshMessage.text = Strings.Get(StringID.IAP_SHOP_RETRY_MESSAGE);
        _refreshButtonLabel.text = Strings.Get(StringID.IAP_SHOP_RETRY);
    }

	private void RefreshProducts(bool bypassExpire = false)
	{
		UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
		// The input blocker is raised before the request and lowered inside the callback before
		// the result is checked, so any outcome releases it.
		GameManager.instance.PlayerProfile.FetchProducts(delegate(DownloadResult result, ShopProducts products)
        {
			UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
			result.ValidateSuccess(delegate
			{
				// Only a successful fetch rebuilds the list, from the returned products plus the
				// profile's unfinished purchases; the other outcome handlers get null.
				SetListContent(products, GameManager.instance.PlayerProfile.UnfinishedPurchases);
			}).ValidateFailure(null).ValidateTimeOut(null).ValidateCouldNotConnect(null)
				.ValidateServerRunningOldVersion(null)
				.ValidateUpdateTheApp();
		}, bypassExpire);
	}

	private void OnDestroy()
	{
		GameManager.instance.PlayerProfile.OnProductListChanged -= SetListContent;
	}

	public void Show(Action CheckCelebrationFlow)
	{
		OnCelebrationFlowCheck = CheckCelebrationFlow;
		_featuredListView.rootPanel.UpdateAnchors();
		RefreshProducts();
	}

    /// <summary>
    /// Buys the pack bound to the pressed cell. Success runs the celebration check but does not
    /// refetch products.
    /// </summary>
    private void OnCurrencyButtonPressed(CurrencyListAdapter.CurrencyCellObject buying)
    {
        UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
        GameManager.instance.PlayerProfile.Purchase(buying.product, delegate(DownloadResult result, LocalPlayer player)
        {
            UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
            result.ValidateSuccess(OnCelebrationFlowCheck).ValidateFailure(null).ValidateTimeOut(null)
                .ValidateCouldNotConnect(null)
                .ValidateUpdateTheApp()
                .ValidateServerRunningOldVersion(null);
        });
    }

    private void OnLikeFacebook()
    {
        // Opens the configured page and then claims the one-time reward at once; the claim does
        // not wait on the share. No blocker is raised here.
        Wand.OpenShare(OnlineSettingsValues.instance.onlineSettings.data.spellbindersFacebookPage);
        GameManager.instance.PlayerProfile.ClaimOneTime(LocalPlayer.OneTimeClaim.LikeSpellbindersPage, delegate(DownloadResult result, LocalPlayer player)
        {
            result.ValidateSuccess(delegate
            {
                OnCelebrationFlowCheck.SafeInvoke();
                // Products are refetched after the claim, so the list can change once the reward
                // is granted.
                RefreshProducts();
            });
        });
    }

    public partial class CurrencyListAdapter : ListAdapter<CurrencyListAdapter.ICurrencyCellObject>
	{
		public class CurrencyCellObject : ICurrencyCellObject
		{
			public bool adsEnabled;

			/// <summary>
			/// Starts with an empty product and default request info, so product is never null
			/// before a cell sets it.
			/// </summary>
			public ShopProducts.CurrencyPack product = new ShopProducts.CurrencyPack(new Seltalio.IAP.Product(), default(ProductRequestResultInfo));
		}

		public class TextCellObject : ICurrencyCellObject
		{
			public string Text;
		}

		public class FacebookCellObject : ICurrencyCellObject
		{
			public string cellTitle;

			public string cellText;

			public string buttonText;
		}

		/// <summary>
		/// These values match the literals returned by GetModelType.
		/// </summary>
		private const int CURRENCY_CELL = 1;

		private const int TEXT_CELL = 2;

		private const int FACEBOOK_CELL = 3;

		private GameObject textCurrencyPrefab;

		private GameObject currencyPrefab;

		private GameObject likeFacebookPrefab;

		private ScrollView scrollview;

		private Action<CurrencyCellObject> onBuyAction;

		private Action onLikeButtonPressed;

		public CurrencyListAdapter(List<ICurrencyCellObject> currencyList, GameObject currencyCell, GameObject textCurrencyCell, GameObject facebookPrefab, ScrollView scrollView, Action<CurrencyCellObject> onBuy, Action onLikeAction)
			: base(currencyList)
		{
			textCurrencyPrefab = textCurrencyCell;
			currencyPrefab = currencyCell;
			likeFacebookPrefab = facebookPrefab;
			scrollview = scrollView;
			onBuyAction = onBuy;
			onLikeButtonPressed = onLikeAction;
		}

		/// <summary>
		/// Any entry that is not a text or Facebook entry is reported as a currency cell (1).
		/// </summary>
		public override int GetModelType(int index)
		{
			if (GetItem(index) is TextCellObject)
			{
				return 2;
			}
			if (GetItem(index) is FacebookCellObject)
			{
				return 3;
			}
			return 1;
		}

		public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
		{
			ICurrencyCellObject item = GetItem(dataIndex);
			// A new container is built only when the list view passes none. It copies the prefab
			// for the item's kind, stretches it to the panel width, and caches the cell component
			// in tag. Buy and like callbacks are wired here, once per container.
			if (container == null)
			{
				if (item is CurrencyCellObject)
				{
					container = new Container(currencyPrefab);
					container.model.GetComponent<UIWidget>().width = (int)scrollview.rootPanel.width;
					ShopCurrencyCell component = container.model.GetComponent<ShopCurrencyCell>();
					component.Init(onBuyAction);
					container.tag = component;
				}
				else if (item is FacebookCellObject)
				{
					container = new Container(likeFacebookPrefab);
					container.model.GetComponent<UIWidget>().width = (int)scrollview.rootPanel.width;
					ShopFacebookCell component2 = container.model.GetComponent<ShopFacebookCell>();
					component2.Init(onLikeButtonPressed);
					container.tag = component2;
				}
				else if (item is TextCellObject)
				{
					container = new Container(textCurrencyPrefab);
					container.model.GetComponent<UIWidget>().width = (int)scrollview.rootPanel.width;
					container.tag = container.model.GetComponent<TextCellShop>();
				}
			}
			// Binding runs on every call. A reused container's tag is cast to the component for
			// the current item's kind, so the container must have been built for that same kind,
			// or the cast throws. An item of any other kind returns the container unchanged, which
			// is null on a first call.
			if (item is CurrencyCellObject)
			{
				ShopCurrencyCell shopCurrencyCell = (ShopCurrencyCell)container.tag;
				shopCurrencyCell.SetCell((CurrencyCellObject)item);
			}
			else if (item is FacebookCellObject)
			{
				ShopFacebookCell shopFacebookCell = (ShopFacebookCell)container.tag;
				shopFacebookCell.SetCell((FacebookCellObject)item);
			}
			else if (item is TextCellObject)
			{
				TextCellShop textCellShop = (TextCellShop)container.tag;
				// Text cells are bound with InitCell, not SetCell.
				textCellShop.InitCell((TextCellObject)item);
			}
			return container;
		}
	}
}
