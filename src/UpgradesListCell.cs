/*
 * Fills one row of the upgrades list with the name, the description, the current and next
 * effective values, a purchase button for the next level's price, a locked state and a level bar.
 * SetCell reads from an OverviewCellObject, the player profile and game data. It then gives a
 * nested GridBarCellAdapter to a small scroll view that builds one GridBarCell per level slot. A
 * purchase forwards the chosen currency and amount, together with the upgrade type, to the
 * container's onPurchase. Init sizes the row to the scroll view width and refreshes anchors.
 */
using System.Collections.Generic;
using Seltalio.Common.UI;
using UnityEngine;
using UnityEngine.UI;

public class UpgradesListCell : MonoBehaviour {
	/// <summary>
	/// This adapter covers a fixed number of level slots, and GetCount returns MaxElements. Each
	/// container creates and initializes one GridBarCell on first use and stores it in the
	/// container's tag. On every call, including reuse, that cell is refilled with its index and
	/// the shared properties.
	/// </summary>
	public class GridBarCellAdapter : AbstractListAdapter {

		private UIWidget _widget;
		private GridBarCell prefab;
		private GridBarCell.GridBarCellAdapterObject cellproperties = new GridBarCell.GridBarCellAdapterObject();

		public GridBarCellAdapter(GridBarCell prefab, UIWidget widget, GridBarCell.GridBarCellAdapterObject cellproperties) {
			_widget = widget;
			this.prefab = prefab;
			this.cellproperties = cellproperties;
		}
		
		public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false) 
		{
			if (container == null)
			{
				container = new Container(prefab.gameObject);
				var cell = container.model.GetComponent<GridBarCell>();
				container.tag = cell;
				
				cell.Init(_widget, cellproperties.MaxElements);
			}
			
			var currentCell = (GridBarCell) container.tag;
			currentCell.SetCell(dataIndex, cellproperties);
			
			return container;
		}

		public override int GetCount()
		{
			return cellproperties.MaxElements; 
		}
	}

	[SerializeField]
	private UILabel _lblCurrent;
	[SerializeField]
	private UILabel _lblCurrentValue;
	[SerializeField]
	private UILabel _lblNext;
	[SerializeField]
	private UILabel _lblNextValue;
	[SerializeField]
	private UILabel _lblCurrentMax;
	[SerializeField]
	private UILabel _lblCurrentValueMax;

	[SerializeField]
	private UISprite _arrowSprite;
	[SerializeField]
	private UISprite _frameSprite;
	[SerializeField]
	private UI2DSprite _orbSprite;
	[SerializeField]
	private UISprite _fillBackground;
	[SerializeField]
	private UIWidget _widget;
	[SerializeField]
	private UIWidget _gridWidget;		
	[SerializeField]
	private GridBarCell _gridBarCell;
	[SerializeField]
	private ScrollView _gridbarScrollView;

	[SerializeField]
	private UILabel _lblName;
	[SerializeField]
	private UILabel _lblDescription;
	[SerializeField]
	private UILabel _lblLocked;

	[SerializeField]
	private UISprite _notificationBadge;

	[SerializeField]
	private UIMappings.ListOfButtonList _purchaseButtonList;
	[SerializeField]
	private GameObject _lockedButton;
	[SerializeField]
	private GameObject _buyBtn;

	public GameObject buyBtn 
	{
		get { return this._buyBtn; }
	}


	private GridBarCellAdapter adapter;
	private ScrollView _scrollView;
	public OverviewContainer.OverviewListAdapter.OverviewCellObject _container = new OverviewContainer.OverviewListAdapter.OverviewCellObject();
	/// <summary>
	/// This is the lowest value allowed as the maximum level, so an upgrade with no prices still
	/// has a maximum of 1.
	/// </summary>
	private const int START_OWNED_VALUE = 1;

	public void Init (ScrollView scrollView)
	{
		this._scrollView = scrollView;

		this._widget.width = (int) this._scrollView.rootPanel.width;

		this._fillBackground.UpdateAnchors ();

		this._gridbarScrollView.rootPanel.UpdateAnchors ();
	}

	public void SetCell (OverviewContainer.OverviewListAdapter.OverviewCellObject overviewContainer)
	{
		this._container = overviewContainer;
		this._fillBackground.UpdateAnchors ();

		var tempMax = overviewContainer.content.upgradeType.Properties ().prices.Count;
		// The maximum level is the number of prices, raised to at least 1. Example: 5 prices give
		// a maximum of 5, and 0 prices give 1.
		tempMax = tempMax >= START_OWNED_VALUE ? tempMax : START_OWNED_VALUE;

		var CurrentValueNumberCount = GameManager.instance.GameData.UpgradeEffectiveValue(_container.content.upgradeType, _container.content.current);
		var NextValueNumberCount = GameManager.instance.GameData.UpgradeEffectiveValue(_container.content.upgradeType, _container.content.current + 1);

		this._lblNext.text = Strings.Get(StringID.NEXT_LEVEL_UPGRADE);		
		this._lblCurrent.text = this._lblCurrentMax.text = Strings.Get(StringID.CURRENTLY_UPGRADE);

		// HitPoints gets the HP suffix and Mana the MP suffix. The two charge-capacity types get
		// the singular "use" suffix when the value is exactly 1. Every other case gets the plural
		// suffix.
		this._lblCurrentValue.text = this._lblCurrentValueMax.text = CurrentValueNumberCount + (
				overviewContainer.content.upgradeType == UpgradeablesConstants.HitPoints ? Strings.Get (StringID.UPGRADES_LIST_HP) :
				overviewContainer.content.upgradeType == UpgradeablesConstants.Mana   ? Strings.Get (StringID.UPGRADES_LIST_MP) :
				((overviewContainer.content.upgradeType == UpgradeablesConstants.PowerChargeCapacity || overviewContainer.content.upgradeType == UpgradeablesConstants.ManaChargeCapacity) && CurrentValueNumberCount == 1) ? Strings.Get (StringID.UPGRADES_LIST_USE) : Strings.Get (StringID.UPGRADES_LIST_USES)	      
		);

		// At the maximum level only the current-max pair is visible. Below it, the current/next
		// pair with the arrow is shown instead, so exactly one of the two sets is on.
		this._lblCurrentMax.enabled = this._lblCurrentValueMax.enabled = (tempMax == overviewContainer.content.current);

		var enabled = (tempMax != overviewContainer.content.current);
		this._arrowSprite.enabled = enabled;
		this._lblNextValue.enabled = enabled;
		this._lblNext.enabled = enabled;
		this._lblCurrentValue.enabled = enabled;
		this._lblCurrent.enabled = enabled;

		this._lblNextValue.text = NextValueNumberCount + (
				overviewContainer.content.upgradeType == UpgradeablesConstants.HitPoints ? Strings.Get (StringID.UPGRADES_LIST_HP) :
				overviewContainer.content.upgradeType == UpgradeablesConstants.Mana   ? Strings.Get (StringID.UPGRADES_LIST_MP) :
				((overviewContainer.content.upgradeType == UpgradeablesConstants.PowerChargeCapacity || overviewContainer.content.upgradeType == UpgradeablesConstants.ManaChargeCapacity) && NextValueNumberCount == 1) ? Strings.Get (StringID.UPGRADES_LIST_USE) : Strings.Get (StringID.UPGRADES_LIST_USES)	      
		);

		this._orbSprite.sprite2D = this._container.content.upgradeIcon;
		this._lblName.text = GameManager.instance.PlayerProfile.Model.TutorialCompleted ? overviewContainer.content.upgradeType.Properties().localizedName : Strings.Get(StringID.UPGRADE_LOCKED);
		// The locked button appears once current is at or above MaxUnlockable.
		this._lockedButton.SetActive((_container.content.MaxUnlockable <= _container.content.current));

		this._lblDescription.text = overviewContainer.content.upgradeType.Properties().localizedDescription;
		// At the unlock cap but below the maximum, the text shows the next-unlock message with
		// levelUntilNextUpgrade. At the maximum it shows the max text, and otherwise the generic
		// locked text.
		this._lblLocked.text = (_container.content.MaxUnlockable <= _container.content.current && tempMax != _container.content.current) ? string.Format (Strings.Get (StringID.UPGRADE_NEXT_LEVEL), _container.content.levelUntilNextUpgrade) : tempMax == _container.content.current ? Strings.Get (StringID.MAX_UPGRADE) : Strings.Get (StringID.UPGRADE_LOCKED);
	
		if (!GameManager.instance.PlayerProfile.Model.TutorialCompleted)
		{
			this._lblDescription.text = Strings.Get (StringID.UPGRADE_DESCRIPTION_TUTORIAL_LOCKED);
		}
		// The next level is bought at prices[current], so at current 2 the price is prices[2]. An
		// empty dictionary is passed when current is at the unlock cap, the tutorial is
		// unfinished, or current has reached the maximum.
		this._purchaseButtonList.Populate (_container.content.MaxUnlockable > _container.content.current && GameManager.instance.PlayerProfile.Model.TutorialCompleted ? _container.content.current < tempMax ? overviewContainer.content.upgradeType.Properties().prices [_container.content.current] : new Dictionary<GameCurrencyConstants, int>() : new Dictionary<GameCurrencyConstants, int>(), delegate(GameCurrencyConstants currency, int i) {
			_container.onPurchase.SafeInvoke(currency, i, _container.content.upgradeType);
		});

		// The badge shows only when another level is below the unlock cap and the player can cover
		// some price.
		this._notificationBadge.enabled = _container.content.MaxUnlockable > _container.content.current && CheckIfPlayerUpgradeAvailable (_container.content.upgradeType);

		this._gridbarScrollView.rootPanel.UpdateAnchors ();

		var tempCell = new GridBarCell.GridBarCellAdapterObject ();

		// The bar values are shifted up by one. A row with maximum 5 and current 2 gets 6 slots
		// with current set to 3, and the adapter passes these values to every slot.
		tempCell.MaxUnlockable = _container.content.MaxUnlockable + 1;
		tempCell.MaxElements = tempMax + 1;
		tempCell.current = _container.content.current + 1;

		this._gridbarScrollView.SetAdapter (new GridBarCellAdapter (this._gridBarCell,this._gridWidget, tempCell));
	}

	/// <summary>
	/// Scans each level from the player's current value up to the maximum. It returns true at the
	/// first price entry that the player's balance in that currency covers, so one affordable
	/// currency at any remaining level is enough. Before the tutorial is completed it returns
	/// false.
	/// </summary>
	private bool CheckIfPlayerUpgradeAvailable(UpgradeablesConstants upgradeType)
	{
		if (GameManager.instance.PlayerProfile.Model.TutorialCompleted)
		{
			var MaximumValues = GameManager.instance.PlayerProfile.Model.MaximumUpgradeValues;
			var currentValues = GameManager.instance.PlayerProfile.Model.CurrentUpgradeValues;

			for (var i = currentValues[upgradeType]; i < MaximumValues[upgradeType]; i++)
			{
				foreach (var prices in GameManager.instance.GameData.UpgradablesEnumProperties[upgradeType].prices[i])
				{
					if (prices.Value <= GameManager.instance.PlayerProfile.Model.currency[prices.Key])
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
