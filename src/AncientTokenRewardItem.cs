using UnityEngine;

/// <summary>
/// Tokens towards an ancient's next upgrade: OldTokens before, MaxTokens needed.
/// </summary>
public class AncientTokenRewardItem : RewardItem
{
    public int AncientId = -1;
    public AncientUnit ancientUnit;
    public int MaxTokens;
    public int OldTokens;

    public override string RewardTitle
    {
        get
        {
            return Title(StringID.CELEBRATION_ANCIENTTOKEN, StringID.CELEBRATION_ANCIENTTOKENS);
        }
    }
}
