/*
 * Shows an upgrade reward's icon in a mystery box item, loading the icon set asynchronously before
 * calling back; other reward types call back at once.
 */
using System;
using static UIMappings;
using UnityEngine;

public class UpgradeMysteryBoxItem : MysteryBoxItem
{
	[SerializeField]
	private UI2DSprite icon;

	protected override void OnShow(Wrapper item, Action callback)
	{
		if (item.rewardItem is UpgradeRewardItem)
		{
			UpgradeRewardItem rew = (UpgradeRewardItem)item.rewardItem;
			KAssetManager.GetAssets(delegate(KAssetManager manager)
			{
				manager.GetUpgradeIconsAsync(delegate(UiMappingsUpgradeIcons upgradeIcons)
				{
					upgradeIcons.Selectedtitan = rew.titanData;
					icon.sprite2D = upgradeIcons.GetSprite((int)rew.type);
					// The callback runs only after the sprite is assigned.
					callback.SafeInvoke();
				});
			});
		}
		else
		{
			callback.SafeInvoke();
		}
	}
}
