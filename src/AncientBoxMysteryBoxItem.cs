/*
 * When the shown reward is an ancient-box reward, spawns the instance its property names and calls
 * back once spawning reports; other rewards call back immediately.
 */
using System;

public class AncientBoxMysteryBoxItem : MysteryBoxItem
{
    protected override void OnShow(Wrapper item, Action callback)
    {
        if(item.rewardItem is AncientBoxRewardItem)
        {
            var ancientBoxRewardItem = (AncientBoxRewardItem)item.rewardItem;
            SpawnInstance(ancientBoxRewardItem.property.ResourceName, (boxItem) =>
            {
                callback.SafeInvoke();
            });
        }
        else
        {
            callback.SafeInvoke();
        }
    }
}
