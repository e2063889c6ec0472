using System.Collections.Generic;
using Seltalio.Common.UI;
using Seltalio.IAP;
using UnityEngine;

public partial class ShopCurrencyContainer
{
	/// <summary>
	/// Refills the shared _contentList from the store's products: the like-page offer while its
	/// one-time reward is unclaimed, a header, then one cell per currency pack. With no packs (the
	/// item manager or the store gave none) the refresh panel shows instead. The retry button shows
	/// while store purchases wait to be paid out.
	/// </summary>
	private void SetListContent(ShopProducts products, IList<Purchase> unfinishedPurchases)
	{
		LocalPlayer player = GameManager.instance.PlayerProfile.Model;
		bool removesAds;
		player.abTests.TryGetValue(OnlineSettingsValues.AB_PURCHASE_REMOVES_ADS, out removesAds);
		_contentList.Clear();
		if (!player.OneTimeClaimables.Contains(LocalPlayer.OneTimeClaim.LikeSpellbindersPage))
		{
			_contentList.Add(new CurrencyListAdapter.FacebookCellObject
			{
				cellTitle = Strings.Get(StringID.SHOP_FACEBOOK_CELL_TITLE),
				cellText = Strings.Get(StringID.SHOP_FACEBOOK_CELL_TEXT),
				buttonText = Strings.Get(StringID.SHOP_FACEBOOK_CELL_BUTTON)
			});
		}
		if (products.CurrencyPacks.Count > 0)
		{
			_contentList.Add(new CurrencyListAdapter.TextCellObject { Text = Strings.Get(StringID.SHOP_PURCHASE_CURRENCY) });
		}
		foreach (ShopProducts.CurrencyPack pack in products.CurrencyPacks)
		{
			// The banner tells that a purchase removes the ads, until the first purchase has.
			_contentList.Add(new CurrencyListAdapter.CurrencyCellObject { product = pack, adsEnabled = removesAds && !player.MadeAnyInAppPurhcase });
		}
		_refresh.SetActive(products.CurrencyPacks.Count == 0);
		_retryFailedButton.SetActive(unfinishedPurchases != null && unfinishedPurchases.Count > 0);
		_retryFailedLabel.text = Strings.Get(StringID.IAP_SHOP_RETRY);
		_featuredListView.SetSelection(0, ContainerPivot.Top);
	}

	public partial class CurrencyListAdapter
	{
		/// <summary>
		/// One row of the currency list; GetModelType tells the kinds apart by their class.
		/// </summary>
		public interface ICurrencyCellObject
		{
		}
	}
}
