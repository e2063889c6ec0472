/*
 * Fills the shop's consumables tab with headers and three kinds of offers taken from game data:
 * ancient box bundles, video-reward bundles and currency-priced consumable bundles. SetListContent
 * filters them by tutorial progress and by tips the player has seen. A tutorial lock overlay stays
 * up while no offer passes the filters. The nested adapter turns entries into cells and gives them
 * the container's buy and watch callbacks. Purchase flows check funds, confirm, raise a blocker,
 * call the profile, and on success play a sound, run the celebration callback and push the new
 * consumable counts to every bundle cell.
 */
using System;
using System.Collections.Generic;
using static AncientBoxes;
using Seltalio.Common;
using Seltalio.Common.UI;
using UnityEngine;

public class ShopMiscContainer : MonoBehaviour
{
	[SerializeField]
	private ScrollView _miscListView;

	[SerializeField]
	private UIPanel _scrollPanel;

	[SerializeField]
	private TextCellMisc _textMiscCell;

	[SerializeField]
	private BundleCellMisc _bundleMiscCell;

	[SerializeField]
	private VideoBundleCellMisc _videoBundleMiscCell;

	[SerializeField]
	private AncientBoxCellMisc _ancientBoxBundleCell;

	[SerializeField]
	private GameObject _tutorialLock;

	[SerializeField]
	private UILabel _tutorialLockTitle;

	[SerializeField]
	private UILabel _tutorialLockText;

	private MiscListAdapter _adapter;

	private List<MiscListAdapter.MiscCellContainer> _contentList = new List<MiscListAdapter.MiscCellContainer>();

	/// <summary>
	/// Starts true and is only ever cleared, by SetListContent, so once one offer qualifies the tab
	/// stays unlocked for this instance.
	/// </summary>
	private bool _consumablesLocked = true;

	private Action OnCelebrationFlowCheck;

    public void Init()
    {
        _tutorialLockTitle.text = Strings.Get(StringID.SHOP_CONSUMABLES_LOCK_TITLE);
        _tutorialLockText.text = Strings.Get(StringID.SHOP_CONSUMABLES_LOCK_TEXT);
        _miscListView.rootPanel.UpdateAnchors();
        // The adapter gets lambdas that forward to the private purchase and video methods; it
        // stores them and hands them to cells when binding.
        _adapter = new MiscListAdapter(_contentList, _miscListView, _bundleMiscCell, _videoBundleMiscCell, _textMiscCell, _ancientBoxBundleCell, delegate (PurchasebleBundlePack bundle, GameCurrencyConstants currencyType)
        {
            BuyTheBundle(bundle, currencyType);
        }, delegate (VideoBundlePack pack)
        {
            WatchVideoForBundle(pack);
        }, delegate (MysteryBoxShopBundle pack, GameCurrencyConstants currency)
        {
            BuyTheAncietnBoxBundle(pack, currency);
        });
        _miscListView.SetAdapter(_adapter);
    }

	/// <summary>
	/// Rebuilds the list on every show, so newly met tutorial or tip conditions take effect then.
	/// </summary>
	public void Show(Action onCelebrationFlowCheck)
	{
		OnCelebrationFlowCheck = onCelebrationFlowCheck;
		_scrollPanel.UpdateAnchors();
		SetListContent();
	}

	private void OnEnable()
	{
		// Uses the last computed lock state. Before the first SetListContent it is still true, so
		// the overlay shows.
		_tutorialLock.SetActive(_consumablesLocked);
		// Asks for a new video cache whenever none is ready, so the video offers have something to
		// play.
		if (!VideoAdsManager.instance.IsVideoAvailable())
		{
			VideoAdsManager.instance.TryCachingVideosAgain();
		}
	}

	private void SetListContent()
	{
		// The list is rebuilt from scratch, so header and offer order follows the game-data order:
		// ancient boxes, then video bundles, then consumable bundles.
		_contentList.Clear();
		GameManager instance = GameManager.instance;
		foreach (MysteryBoxShopBundle item in instance.GameData.AncientBundles)
		{
			MysteryBoxShopBundle bundle = item;
			// Ancient box bundles appear only after the tutorial. The check sits inside the loop,
			// so an empty bundle list never clears the lock.
			if (!instance.PlayerProfile.Model.TutorialCompleted)
			{
				continue;
			}
			_consumablesLocked = false;
			// A bundle with a header id gets a text entry placed directly before it.
			if (!string.IsNullOrEmpty(bundle.LocalizedHeaderId))
			{
				_contentList.Add(new MiscListAdapter.TextContainer
				{
					text = bundle.LocalizedHeader
				});
			}
			// Bundles are matched to box settings by ID. A bundle with no settings adds no box
			// entry, and a missing property falls back to a default instance.
			AncientBoxSettings ancientBoxSettings = GameManager.instance.GameData.AncientBoxesSettings.settings.Find((AncientBoxSettings x) => x.ID == bundle.ID);
			if (ancientBoxSettings != null)
			{
				AncientBoxProperty ancientBoxProperty = GameManager.instance.GameData.AncientBoxesProperties.Find((AncientBoxProperty x) => x.ID == ancientBoxSettings.AncientBoxProperty) ?? new AncientBoxProperty();
				_contentList.Add(new MiscListAdapter.AncientBoxContainer
				{
					box = bundle,
					property = ancientBoxProperty
				});
			}
		}
		foreach (VideoBundlePack bundle in instance.GameData.VideoBundles)
		{
			// A video bundle is shown after the tutorial, or earlier when one of its rewards is a
			// mana charge with the ManaChargesUnlocked tip seen, or a power charge with
			// TitanPowerChargesUnlocked seen. Example: tutorial unfinished, one ManaCharge reward,
			// tip seen, so it is shown.
			if (instance.PlayerProfile.Model.TutorialCompleted || bundle.rewards.Find((RewardItem x) => x is ConsumableRewardItem && ((((ConsumableRewardItem)x).type == ConsumableConstants.ManaCharge && instance.PlayerProfile.Model.TipsSeen.Contains("ManaChargesUnlocked")) || (((ConsumableRewardItem)x).type == ConsumableConstants.PowerCharge && instance.PlayerProfile.Model.TipsSeen.Contains("TitanPowerChargesUnlocked")))) != null)
			{
				_consumablesLocked = false;
				if (!string.IsNullOrEmpty(bundle.LocalizedHeaderId))
				{
					_contentList.Add(new MiscListAdapter.TextContainer
					{
						text = bundle.LocalizedHeader
					});
				}
				_contentList.Add(new MiscListAdapter.VideoBundleContainer
				{
					bundle = bundle
				});
			}
		}
		foreach (PurchasebleBundlePack bundle2 in instance.GameData.ConsumableBundles)
		{
			// Skips a bundle unless it holds mana charges with that tip seen, holds power charges
			// with that tip seen, or holds a battle-point or experience boost and the tutorial is
			// done. Example: an experience-boost-only bundle before the tutorial ends is skipped.
			if ((!bundle2.Consumables.ContainsKey(ConsumableConstants.ManaCharge) || !instance.PlayerProfile.Model.TipsSeen.Contains("ManaChargesUnlocked")) && (!bundle2.Consumables.ContainsKey(ConsumableConstants.PowerCharge) || !instance.PlayerProfile.Model.TipsSeen.Contains("TitanPowerChargesUnlocked")) && ((!bundle2.Consumables.ContainsKey(ConsumableConstants.BattlePointBoost) && !bundle2.Consumables.ContainsKey(ConsumableConstants.ExperienceBoost)) || !instance.PlayerProfile.Model.TutorialCompleted))
			{
				continue;
			}
			_consumablesLocked = false;
			if (!string.IsNullOrEmpty(bundle2.LocalizedHeaderId))
			{
				_contentList.Add(new MiscListAdapter.TextContainer
				{
					text = bundle2.LocalizedHeader
				});
			}
			// amounts is given the profile's live consumables dictionary; SetNewAmounts later
			// replaces it after a purchase.
			_contentList.Add(new MiscListAdapter.BundleContainer
			{
				bundle = bundle2,
				amounts = instance.PlayerProfile.Model.Consumables
			});
		}
		// The overlay is also kept off while this object is inactive; OnEnable shows it again if
		// still locked.
		_tutorialLock.SetActive(_consumablesLocked && base.gameObject.activeSelf);
		// Scrolls back to the first entry after every rebuild.
		_miscListView.SetSelection(0, ContainerPivot.Top);
	}

	private void WatchVideoForBundle(VideoBundlePack pack)
	{
		// In the editor the flow runs even when no ad plays, so the reward path can be exercised
		// there.
		if (VideoAdsManager.instance.PlayVideoIfAvailable() || Application.isEditor)
		{
			UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
			VideoAdsManager.instance.OnVideoWatched = delegate
			{
				// Clears itself first, so one watched video triggers only one reward request.
				VideoAdsManager.instance.OnVideoWatched = null;
				Action retry = null;
				// retry is declared before it is assigned so it can pass itself as the timeout and
				// connection-failure handler. Each retry raises the blocker again, and the request
				// callback lowers it.
				retry = delegate
				{
					UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
					GameManager.instance.PlayerProfile.WatchVideoBundle(pack, delegate (DownloadResult result, LocalPlayer player)
					{
						UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
						result.ValidateSuccess(delegate
						{
							// A new video is requested after each reward so the next watch has one
							// ready.
							if (!VideoAdsManager.instance.IsVideoAvailable())
							{
								VideoAdsManager.instance.TryCachingVideosAgain();
							}
							TitanAudioManager.GetMainMenuAudio().uiButtonMain.Play();
							OnCelebrationFlowCheck.SafeInvoke();
						}).ValidateFailure(null).ValidateTimeOut(retry)
							.ValidateCouldNotConnect(retry)
							.ValidateUpdateTheApp()
							.ValidateServerRunningOldVersion(null);
					});
				};
				retry();
			};
			if (Application.isEditor)
			{
				// In the editor the watched handler is called right away, since no real video
				// finishes.
				VideoAdsManager.instance.OnVideoWatched.SafeInvoke();
			}
		}
		else if (!VideoAdsManager.instance.IsVideoAvailable())
		{
			VideoAdsManager.instance.TryCachingVideosAgain();
		}
	}

	private void BuyTheAncietnBoxBundle(MysteryBoxShopBundle pack, GameCurrencyConstants currencyType)
	{
		// Price is looked up by the chosen currency. The celebration check runs before the
		// confirmation popup whether or not funds suffice, and the valid flag is handed on to
		// ConfirmPurchaseWrapper.
		UIController.instance.otherPopupManager.ValidateIfNotEnoughCurrency(pack.Cost[currencyType], currencyType, delegate(bool valid)
		{
			OnCelebrationFlowCheck.SafeInvoke();
			UIController.instance.otherPopupManager.ConfirmPurchaseWrapper(valid, pack.localizedName, pack.Cost[currencyType], currencyType, delegate
			{
				UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
				GameManager.instance.PlayerProfile.PurchaseAncientTreasure(pack, currencyType, delegate(DownloadResult result, LocalPlayer player)
				{
					UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
					result.ValidateSuccess(delegate
					{
						TitanAudioManager.GetMainMenuAudio().uiButtonMain.Play();
						OnCelebrationFlowCheck.SafeInvoke();
						// Pushes the profile's updated consumables to every bundle entry so counts
						// refresh without rebuilding the list.
						_adapter.SetNewAmounts(GameManager.instance.PlayerProfile.Model.Consumables);
					}).ValidateFailure(null).ValidateTimeOut(null)
						.ValidateCouldNotConnect(null)
						.ValidateUpdateTheApp()
						.ValidateServerRunningOldVersion(null);
				});
			});
		});
	}

	/// <summary>
	/// Follows the same check, confirm, blocker, request sequence as the ancient box purchase,
	/// using PurchaseBundle.
	/// </summary>
	private void BuyTheBundle(PurchasebleBundlePack pack, GameCurrencyConstants currencyType)
	{
		UIController.instance.otherPopupManager.ValidateIfNotEnoughCurrency(pack.Cost[currencyType], currencyType, delegate(bool valid)
		{
			OnCelebrationFlowCheck.SafeInvoke();
			UIController.instance.otherPopupManager.ConfirmPurchaseWrapper(valid, pack.localizedName, pack.Cost[currencyType], currencyType, delegate
			{
				UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
				GameManager.instance.PlayerProfile.PurchaseBundle(pack, currencyType, delegate(DownloadResult result, LocalPlayer player)
				{
					UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
					result.ValidateSuccess(delegate
					{
						// The sound follows the first match in this order: battle-point boost,
						// experience boost, mana charge, else titan power. Example: a bundle with
						// both a mana charge and an experience boost plays the experience sound.
						if (pack.Consumables.ContainsKey(ConsumableConstants.BattlePointBoost))
						{
							TitanAudioManager.GetMainMenuAudio().uiButtonBuyBpBooster.Play();
						}
						else if (pack.Consumables.ContainsKey(ConsumableConstants.ExperienceBoost))
						{
							TitanAudioManager.GetMainMenuAudio().uiButtonBuyXpBooster.Play();
						}
						else if (pack.Consumables.ContainsKey(ConsumableConstants.ManaCharge))
						{
							TitanAudioManager.GetMainMenuAudio().uiButtonBuyMana.Play();
						}
						else
						{
							TitanAudioManager.GetMainMenuAudio().uiButtonBuyTitanPower.Play();
						}
						OnCelebrationFlowCheck.SafeInvoke();
						_adapter.SetNewAmounts(GameManager.instance.PlayerProfile.Model.Consumables);
					}).ValidateFailure(null).ValidateTimeOut(null)
						.ValidateCouldNotConnect(null)
						.ValidateUpdateTheApp()
						.ValidateServerRunningOldVersion(null);
				});
			});
		});
	}

	public class MiscListAdapter : ListAdapter<MiscListAdapter.MiscCellContainer>
	{
		public abstract class MiscCellContainer
		{
		}

		public class BundleContainer : MiscCellContainer
		{
			public PurchasebleBundlePack bundle;

			/// <summary>
			/// Holds the counts shown by the cell; SetNewAmounts replaces it and passes the same
			/// dictionary to CountUp.
			/// </summary>
			public IDictionary<ConsumableConstants, int> amounts = new Dictionary<ConsumableConstants, int>();

			/// <summary>
			/// SetNewAmounts invokes this with the new counts; nothing in this adapter assigns it.
			/// </summary>
			public Action<IDictionary<ConsumableConstants, int>> CountUp;

			public Action<PurchasebleBundlePack, GameCurrencyConstants> OnBuy;
		}

		public class VideoBundleContainer : MiscCellContainer
		{
			public VideoBundlePack bundle;

			public Action<VideoBundlePack> OnWatch;
		}

		public class AncientBoxContainer : MiscCellContainer
		{
			public MysteryBoxShopBundle box;

			public AncientBoxProperty property = new AncientBoxProperty();

			public Action<MysteryBoxShopBundle, GameCurrencyConstants> OnBuy;
		}

		public class TextContainer : MiscCellContainer
		{
			public string text;
		}

		/// <summary>
		/// These values match the literals returned by GetModelType. EMPTY_CELL (3) covers any
		/// entry of another kind.
		/// </summary>
		private const int BUNDLE_CELL = 1;

		private const int TEXT_CELL = 2;

		private const int EMPTY_CELL = 3;

		private const int VIDEO_BUNDLE_CELL = 4;

		private const int ANCIENT_BUNDLE_CELL = 5;

		private VideoBundleCellMisc videoBundleCellPrefab;

		private BundleCellMisc bundleMiscPrefab;

		private TextCellMisc textMiscPrefab;

		private AncientBoxCellMisc ancientMiscPrefab;

		private ScrollView ScrollView;

		private Action<PurchasebleBundlePack, GameCurrencyConstants> OnBuy;

		private Action<MysteryBoxShopBundle, GameCurrencyConstants> OnBuyBox;

		private Action<VideoBundlePack> OnWatch;

		public MiscListAdapter(List<MiscCellContainer> miscList, ScrollView scrollView, BundleCellMisc bundleMiscCell, VideoBundleCellMisc videoBundleCell, TextCellMisc textCell, AncientBoxCellMisc ancientCell, Action<PurchasebleBundlePack, GameCurrencyConstants> onBuy, Action<VideoBundlePack> onWatch, Action<MysteryBoxShopBundle, GameCurrencyConstants> onBuyBox)
			: base(miscList)
		{
			bundleMiscPrefab = bundleMiscCell;
			videoBundleCellPrefab = videoBundleCell;
			textMiscPrefab = textCell;
			OnBuyBox = onBuyBox;
			ancientMiscPrefab = ancientCell;
			OnBuy = onBuy;
			OnWatch = onWatch;
			ScrollView = scrollView;
		}

		public void SetNewAmounts(IDictionary<ConsumableConstants, int> newAmount)
		{
			// Only bundle entries are updated. Each gets the same dictionary instance, and its
			// CountUp callback, if set, receives it.
			foreach (MiscCellContainer datum in _dataList)
			{
				if (!(datum is BundleContainer))
				{
					continue;
				}
				BundleContainer bundleContainer = (BundleContainer)datum;
				bundleContainer.amounts = newAmount;
				bundleContainer.CountUp.SafeInvoke(newAmount);
			}
		}

		public override int GetModelType(int index)
		{
			if (GetItem(index) is BundleContainer)
			{
				return 1;
			}
			if (GetItem(index) is VideoBundleContainer)
			{
				return 4;
			}
			if (GetItem(index) is TextContainer)
			{
				return 2;
			}
			if (GetItem(index) is AncientBoxContainer)
			{
				return 5;
			}
			return 3;
		}

		/// <summary>
		/// Containers are built only when none is passed in. Each is sized to the scroll view's
		/// panel width, with the typed cell component cached in tag. An entry of an unlisted kind
		/// leaves the container as it came, which is null on a first call.
		/// </summary>
		public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
		{
			MiscCellContainer item = GetItem(dataIndex);
			if (container == null)
			{
				if (item is BundleContainer)
				{
					container = new Container(bundleMiscPrefab.gameObject);
					container.model.GetComponent<UIWidget>().width = (int)ScrollView.rootPanel.width;
					container.tag = container.model.GetComponent<BundleCellMisc>();
				}
				else if (item is AncientBoxContainer)
				{
					container = new Container(ancientMiscPrefab.gameObject);
					container.model.GetComponent<UIWidget>().width = (int)ScrollView.rootPanel.width;
					container.tag = container.model.GetComponent<AncientBoxCellMisc>();
				}
				else if (item is VideoBundleContainer)
				{
					container = new Container(videoBundleCellPrefab.gameObject);
					container.model.GetComponent<UIWidget>().width = (int)ScrollView.rootPanel.width;
					container.tag = container.model.GetComponent<VideoBundleCellMisc>();
				}
				else if (item is TextContainer)
				{
					container = new Container(textMiscPrefab.gameObject);
					container.model.GetComponent<UIWidget>().width = (int)ScrollView.rootPanel.width;
					container.tag = container.model.GetComponent<TextCellMisc>();
				}
			}
			// On every bind the adapter's stored callbacks are copied onto the entry before
			// SetCell, so a cell reads its buy or watch action from the data it shows. The cast of
			// tag expects a container built for this entry's kind.
			if (item is BundleContainer)
			{
				BundleCellMisc bundleCellMisc = (BundleCellMisc)container.tag;
				BundleContainer bundleContainer = (BundleContainer)item;
				bundleContainer.OnBuy = OnBuy;
				bundleCellMisc.SetCell(bundleContainer);
			}
			else if (item is VideoBundleContainer)
			{
				VideoBundleCellMisc videoBundleCellMisc = (VideoBundleCellMisc)container.tag;
				VideoBundleContainer videoBundleContainer = (VideoBundleContainer)item;
				videoBundleContainer.OnWatch = OnWatch;
				videoBundleCellMisc.SetCell(videoBundleContainer);
			}
			else if (item is TextContainer)
			{
				TextCellMisc textCellMisc = (TextCellMisc)container.tag;
				TextContainer textContainer = (TextContainer)item;
				// Text cells receive only the string, not the container.
				textCellMisc.InitCell(textContainer.text);
			}
			else if (item is AncientBoxContainer)
			{
				AncientBoxCellMisc ancientBoxCellMisc = (AncientBoxCellMisc)container.tag;
				AncientBoxContainer ancientBoxContainer = (AncientBoxContainer)item;
				ancientBoxContainer.OnBuy = OnBuyBox;
				ancientBoxCellMisc.SetCell(ancientBoxContainer);
			}
			return container;
		}
	}
}
