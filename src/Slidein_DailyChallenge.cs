/*
 * Shows a daily-challenge slide-in when a reward branch grants Token currency, filling the title
 * and a message formatted from a temporary token reward item.
 */
using UnityEngine;


public class Slidein_DailyChallenge : UIController.SlideInManager.UISlideIn
{
    [SerializeField] UILabel title;
	[SerializeField] UILabel message;

	public void Show( RewardBranch rewards )
	{
        // A missing or zero token amount returns without showing or touching the labels.
        if (rewards.CurrencyRewardItems.ContainsKey(GameCurrencyConstants.Token) && rewards.CurrencyRewardItems[GameCurrencyConstants.Token] >0)
        {
            base.Show();

            title.text = Strings.Get(StringID.SLIDEIN_DAILY_COMPLETE_TITLE);

            CurrencyRewardItem item = new CurrencyRewardItem();
            item.type = GameCurrencyConstants.Token;
            item.Amount = rewards.CurrencyRewardItems[GameCurrencyConstants.Token];
            message.text = string.Format(Strings.Get(StringID.SLIDEIN_DAILY_COMPLETE_MESSAGE), string.Format(item.RewardTitle, item.GetAmountAsString()));
        }
    }
}
