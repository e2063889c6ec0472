/*
 * Shows one rank row of the tournament rewards list: the rank number, the currency rewards and a
 * 3D reward model. Awake loads the model prefab into a placeholder through a callback. Show can
 * run before that load finishes, so Show stores its data as pending, and the load callback replays
 * the data once the item exists.
 */
using UnityEngine;
using Seltalio.Common.UI;

public class TournamentRewardsListCell : MonoBehaviour
{
	[SerializeField]
	private UIWidget _baseWidget;

	[SerializeField]
	private UILabel _rankLabel;
	[SerializeField]
	private UILabel _amountsTitleLabel;
	[SerializeField]
	private UILabel _goldAmountLabel;
	[SerializeField]
	private UILabel _tokensAmountLabel;

	[SerializeField]
	private GameObject _3DObjectPlaceHolder;
	[SerializeField]
	private UiMeshRenderer _UimeshRenderer;
	[SerializeField]
	private UIMappings.ListOfPriceAndIconList priceAndIcons;

	private GameObject _3DObject;
	private TournamentMysteryBoxItem _item;
	private TournamentRewards.TournamentRewardsListAdapter.TournamentRewardData _pendingData;

	public UIWidget BaseWidget
	{
		get{ return _baseWidget; }
	}
	private void Awake()
	{
		UIMappings.KAssetManager.GetAssets(delegate(UIMappings.KAssetManager manager)
		{
			manager.GetRewardModelResource(new TournamentRewardItem(), delegate(MysteryBoxItem prefab)
			{
				_item = NGUITools.AddChild(_3DObjectPlaceHolder, prefab.gameObject).GetComponent<TournamentMysteryBoxItem>();
				if (_pendingData != null)
				{
					Show(_pendingData);
				}
			});
		}, null);
		_amountsTitleLabel.text = Strings.Get(StringID.TOURNAMENT_REWARDS_DESCRIPTION);
	}

	public void Show(TournamentRewards.TournamentRewardsListAdapter.TournamentRewardData data)
	{
		// The label shows Tier + 1, so Tier 0 is displayed as rank 1.
		_rankLabel.text = string.Format(Strings.Get(StringID.TOURNAMENT_REWARDS_RANK), data.rank.Tier + 1);
		this.priceAndIcons.Populate(data.rank.rewards);

		// Rank and prices are filled even without the model, and only the model display waits. A
		// later call overwrites any earlier pending data.
		if (_item == null)
		{
			_pendingData = data;
			return;
		}
		// Once the model is shown, the mesh renderer is refreshed so the new model is drawn in the
		// UI.
		_item.Show(UIMappings.GetRewardItemWrapper(new TournamentRewardItem { Amount = data.rank.Tier }), () => {
			_UimeshRenderer.RefreshRenderers(true);
		});
	}
}
