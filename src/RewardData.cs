using System;
using Seltalio.Titan.Service.DTO.Common;

/// <summary>
/// A reward as the server's settings write it; GameData maps it to and from a RewardItem.
/// </summary>
[Serializable]
public class RewardData
{
    public RewardType type;
    public int amount;
    public string AncientBoxId;
    public int? AncientId;
}
